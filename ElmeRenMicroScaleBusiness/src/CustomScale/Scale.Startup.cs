/*
 * Builds a scale controller over one device service and wires up its device handshakes at
 * start-up. The constructor stores the settings and the device service, looks up the "Interaction"
 * and "RealTime" groups, builds a log-name suffix and creates 24 TankVibrate helpers. InitLoad
 * must then be called to set up each handshake in turn. MSystemRun starts the "DeviceStartup"
 * handshake, and when that finishes its completion handler logs the result and raises
 * eSystemRunCompete. The events in this file store their subscribers in private delegate fields,
 * and every method shown logs any exception through Log.GetIns() instead of throwing it.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;

using Common;
using DeviceService.Handshake;
using DeviceService.Device;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    partial class Scale
    {
        #region 委托声明
        /// <summary>
        /// 委托声明
        /// </summary>
        public event DeviceActionEventArgs EControlResetCompete { add { eControlResetCompete += value; } remove { eControlResetCompete -= value; } }
        /// <summary>
        /// Each accessor adds or removes a handler on the matching private field with += or -=.
        /// Several subscribers are therefore combined into one multicast delegate, and the field
        /// goes back to null once the last one is removed.
        /// </summary>
        public event DeviceActionEventArgs ESystemRestartCompete { add { eSystemRestartCompete += value; } remove { eSystemRestartCompete -= value; } }
        public event DeviceActionEventArgs EWriteNextFlagCompete { add { eWriteNextFlagCompete += value; } remove { eWriteNextFlagCompete -= value; } }
        public event DeviceActionEventArgs EPCFormulaHandShakeOnComplete { add { ePCFormulaHandShakeOnComplete += value; } remove { ePCFormulaHandShakeOnComplete -= value; } }
        public event DeviceActionParamEventArgs EPCFormulaWriteComplete { add { ePCFormulaWriteComplete += value; } remove { ePCFormulaWriteComplete -= value; } }
        public event DeviceActionEventArgs EPCFormulaHandShakeOffComplete { add { ePCFormulaHandShakeOffComplete += value; } remove { ePCFormulaHandShakeOffComplete -= value; } }
        public event DeviceActionEventArgs EPCDataUploadHandShakeOnComplete { add { ePCDataUploadHandShakeOnComplete += value; } remove { ePCDataUploadHandShakeOnComplete -= value; } }
        public event DicDoubleEventArgs EPCDataUploadComplete { add { ePCDataUploadComplete += value; } remove { ePCDataUploadComplete -= value; } }
        public event DeviceActionEventArgs EPCDataUploadHandShakeOffComplete { add { ePCDataUploadHandShakeOffComplete += value; } remove { ePCDataUploadHandShakeOffComplete -= value; } }
        public event DeviceActionEventArgs EPCCheckScaleHandShakeOnComplete { add { ePCCheckScaleHandShakeOnComplete += value; } remove { ePCCheckScaleHandShakeOnComplete -= value; } }
        public event CheckScaleEventArgs EPCCheckScaleComplete { add { ePCCheckScaleComplete += value; } remove { ePCCheckScaleComplete -= value; } }
        public event DeviceActionEventArgs EPCCheckScaleHandShakeOffComplete { add { ePCCheckScaleHandShakeOffComplete += value; } remove { ePCCheckScaleHandShakeOffComplete -= value; } }
        public event DeviceActionEventArgs EPCCalibrationScaleHandShakeOnComplete { add { ePCCalibrationScaleHandShakeOnComplete += value; } remove { ePCCalibrationScaleHandShakeOnComplete -= value; } }
        public event CheckScaleEventArgs EPCCalibrationScaleComplete { add { ePCCalibrationScaleComplete += value; } remove { ePCCalibrationScaleComplete -= value; } }
        public event CheckScaleEventArgs EPCCalibrationRunComplete { add { ePCCalibrationRunComplete += value; } remove { ePCCalibrationRunComplete -= value; } }
        public event DeviceActionEventArgs EPCCalibrationScaleHandShakeOffComplete { add { ePCCalibrationScaleHandShakeOffComplete += value; } remove { ePCCalibrationScaleHandShakeOffComplete -= value; } }
        public event DeviceActionEventArgs EResetInLoadComplete { add { eResetInLoadComplete += value; } remove { eResetInLoadComplete -= value; } }
        public event SaveParameterActionEventArgs ESaveParameterComplete { add { eSaveParameterComplete += value; } remove { eSaveParameterComplete -= value; } }
        public event GetDoubleValueEventArgs EGetDoubleParameterComplete { add { eGetDoubleParameterComplete += value; } remove { eGetDoubleParameterComplete -= value; } }
        public event GetBoolenValueEventArgs EGetBoolenParameterComplete { add { eGetBoolenParameterComplete += value; } remove { eGetBoolenParameterComplete -= value; } }
        public event ManualSignalEventArgs EManualSignalComplete { add { eManualSignalComplete += value; } remove { eManualSignalComplete -= value; } }
        #endregion

        #region 事件委托字段
        // Scale.cs 与本文件的事件都存放在以下字段,类内以字段名触发
        private RealTimeValueEventArgs eConnectionRealTime, eMeasuringSignalsRealTime, eAlarmRealTime, eControlRealValue;
        private DicDoubleEventArgs eTankMeasuringComplete, eScaleRealValue, eSpeedRealValue, ePCDataUploadComplete;
        private DicBucketDoubleEventArgs eTankInchComplete;
        /// <summary>
        /// eSystemRunCompete is raised by H_SystemRun_DeviceActionComplete below after the start-up
        /// handshake finishes.
        /// </summary>
        private DeviceActionEventArgs eSystemRunCompete, eControlResetCompete, eSystemRestartCompete, eWriteNextFlagCompete, ePCFormulaHandShakeOnComplete, ePCFormulaHandShakeOffComplete, ePCDataUploadHandShakeOnComplete, ePCDataUploadHandShakeOffComplete, ePCCheckScaleHandShakeOnComplete, ePCCheckScaleHandShakeOffComplete, ePCCalibrationScaleHandShakeOnComplete, ePCCalibrationScaleHandShakeOffComplete, eResetInLoadComplete;
        private DeviceActionParamEventArgs ePCFormulaWriteComplete;
        private CheckScaleEventArgs ePCCheckScaleComplete, ePCCalibrationScaleComplete, ePCCalibrationRunComplete;
        private SaveParameterActionEventArgs eSaveParameterComplete;
        private GetDoubleValueEventArgs eGetDoubleParameterComplete;
        private GetBoolenValueEventArgs eGetBoolenParameterComplete;
        private ManualSignalEventArgs eManualSignalComplete;
        #endregion

        #region 私有变量
        /// <summary>
        /// This comes from the constructor's LineNo parameter and is passed to
        /// InitLoadPLCConnectionState. It is separate from deviceService.LineNo, which is used for
        /// the log suffix and the handshake key.
        /// </summary>
        private int LineNo = 0;
        protected String LogTypeName = "";

        //只针对顺序操作

        private Business.CustomScale.component.TankVibrate[] TBibrate = new Business.CustomScale.component.TankVibrate[24];

        //生成一个托量称读取标志位，设备复位时设置为true，
        //只有当满足并下达数据请求，为false，
        //数据处理完后，置位为true，
        //避免重复读取的BUG
        /// <summary>
        /// 托量称读取标志位
        /// </summary>
        private bool isBucketWeighingRead = true;
        //生成一个托量称读取标志位，设备复位时设置为true，
        //只有当下下发本配方计量完成信号，为false
        //数据处理完后，置位为true，
        private bool isNextMeasuringFlag = true;

        //生成一个变量，用来记录当前是点动还是连续或者是加快。然后在回调时知道时执行哪一个的回调
        /// <summary>
        /// 记录当前是点动还是连续或者是加快
        /// </summary>
        private Business.Common.SystemManage.SystemEnum.RealTimeFlowEnum RunRealTimeEnum = Business.Common.SystemManage.SystemEnum.RealTimeFlowEnum.ScaleValue;

        private bool isState = false;
        private int sleepTime = 0;

        //分步命令
        //==============================
        /// <summary>
        /// PC控制设备复位
        /// </summary>
        private bool isPCControlReset = true;
        //设备启动
        //==============================
        /// <summary>
        /// 暂停
        /// </summary>
        private bool isPause = true;
        /// <summary>
        /// 自动/手动
        /// </summary>
        private bool isAuto_Manual = true;
        //智能配方
        //智能配方--------------------
        //智能配方下发标志
        /// <summary>
        /// 参数下发/清除
        /// </summary>
        private bool isParameter = true;

        //报警确认
        //警报确认--------------------
        //系统警报确认标志
        /// <summary>
        /// 报警确认
        /// </summary>
        private bool isPCAlarm = true;

        //条码扫描
        /// <summary>
        /// 条码扫描
        /// </summary>
        private bool isBarcodeCodeScanning = true;

        //单步称量运行
        /// <summary>
        /// 手动称量信号
        /// </summary>
        private bool isManualMeasuringSignal = true;
        /// <summary>
        /// 手动称量流程
        /// </summary>
        private bool isManualMeasuringFlow = true;
        /// <summary>
        /// 手动放料信号
        /// </summary>
        private bool isManualCalibration = true;
        //=============================
        /// <summary>
        /// 托量秤称重
        /// </summary>
        private bool isCheckScaleNo = true;
        /// <summary>
        /// 堆量值标定
        /// </summary>
        private bool isCalibrationScaleNo = true;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Scale(SystemSetting systemSetting, DeviceService.Device.DeviceService deviceService, int LineNo)
        {
            // Any exception during construction is logged and not rethrown, so the constructor
            // still returns. Fields assigned after the failing step keep their defaults; for
            // example, a failure before the loop leaves the TBibrate entries null.
            try
            {
                this.systemSetting = systemSetting;
                this.deviceService = deviceService;

                //交互命令组
                InteractionGroup = deviceService.listGroups.Where(n => n.Name == "Interaction").FirstOrDefault();
                //实时读取组
                RealTimeGroup = deviceService.listGroups.Where(n => n.Name == "RealTime").FirstOrDefault();

                // This reads deviceService.Name and deviceService.LineNo, not the LineNo
                // parameter.
                LogTypeName = "_" + this.deviceService.Name + "_" + this.deviceService.LineNo;

                this.LineNo = LineNo;

                // Fills all 24 slots. Slot i gets the number i + 1, so the TankVibrate objects are
                // numbered 1 to 24 while the array index runs from 0 to 23.
                for (int i = 0; i < TBibrate.Length; i++)
                {
                    TBibrate[i] = new Business.CustomScale.component.TankVibrate(deviceService, (i + 1));
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp);
            }
        }

        #endregion


        #region 加载初始化
        /// <summary>
        /// 加载初始化
        /// </summary>
        public void InitLoad()
        {
            // The InitLoad methods run in a fixed order inside one try block. If a called method
            // lets an exception escape, InitLoad logs it and skips every call after it.
            // InitLoadSystemRun catches its own exceptions, so its failures do not stop the
            // sequence.
            try
            {
                //初始化连接状态
                //=========================

                InitLoadPLCConnectionState(LineNo);

                // Creates H_SystemRun, which MSystemRun needs. If InitLoad is never called,
                // MSystemRun does nothing.
                InitLoadSystemRun();
                InitLoadOPCFormula();
                InitLoadOPCBucketWeighing();

                InitLoadOPCNextMeasuringFlag();
                InitLoadOPCMeasuringFlag(); // gMeasurement: the group MNextMeasuringFlagWrite writes

                InitLoadOPCMeasuringBucketWeighing();

                InitLoadPCControlReset();
                InitLoadPause();
                InitLoadAuto_Maual();
                InitLoadCheckScale();
                //振动
                InitLoadVibrationOpen();
                InitLoadVibrationClose();
                InitLoadOtherSystemParameter();
                InitLoadMeasuringTimeout();
                InitLoadMachineType();
                InitLoadEmptyMachine();
                InitLoadBlankingWay();

                //警报确认信号
                InitLoadPCAlarm();
                //扫描读取
                InitLoadBarcodeCodeScanning();
                //手动称量信号
                InitLoadManualMeasuringSignal();

                InitLoadOPCAlarm();
                //开始称量
                InitLoadOPCControlPoint();

                // Sets up real-time reading; RunRealTimeEnum records which real-time flow is
                // active so the matching callback can run.
                InitLoadRunRealTime();

                //手动称量流程
                InitLoadOPCInchWeighing();
                InitLoadManualMeasuring();

                //标定托量称
                InitLoadCalibrationScale();
                // The calibration setup runs last, after the scale check and inch-weighing
                // handshakes.
                InitLoaCalibration();
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp);
            }
        }

        /// <summary>
        /// 加载系统上电运行
        /// </summary>
        private void InitLoadSystemRun()
        {
            try
            {
                // Finds the "DeviceStartup" group by name. If no group has that name, null is
                // passed into the handshake constructor below.
                SystemRunGroup = deviceService.listGroups.Where(n => n.Name == "DeviceStartup").FirstOrDefault();
                // The name argument is deviceService.LineNo concatenated with "SystemRun"; for a
                // line number of 2 this gives "2SystemRun". IP, port and station number all come
                // from the same device service.
                H_SystemRun = new PCRequestHandshake(SystemRunGroup, deviceService.LineNo + "SystemRun", deviceService.IP, deviceService.Port, deviceService.StationNo);
                // The completion handler is attached here, before MSystemRun can trigger the
                // handshake, so the completion is not missed.
                H_SystemRun.DeviceActionComplete += H_SystemRun_DeviceActionComplete;
            }
            catch (Exception exp)
            {
                // If creating the handshake fails, H_SystemRun keeps its previous value, which is
                // null when this is the first load.
                Log.GetIns().WriteErrorLog(exp);
            }
        }

        /// <summary>
        /// 系统上电运行
        /// </summary>
        public void MSystemRun()
        {
            try
            {
                // The null check makes MSystemRun do nothing, without logging, when InitLoad was
                // not run or the handshake could not be created.
                if (H_SystemRun != null)
                {
                    // arrLog is a shared field that is replaced with a new list before each write,
                    // so entries from earlier log calls are not written again.
                    arrLog = new ArrayList();
                    arrLog.Add("PC 启动设备");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogFile, LogTypeName);

                    // Starts the handshake. The completion arrives through
                    // H_SystemRun_DeviceActionComplete, which was subscribed in InitLoadSystemRun.
                    H_SystemRun.DeviceAction();
                }
            }
            catch (Exception exp)
            {
                // Errors raised while starting the handshake are only logged, so the caller gets
                // no signal that the start failed.
                Log.GetIns().WriteErrorLog(exp);
            }
        }
        /// <summary>
        /// Runs when the start-up handshake reports completion; it logs the event and then raises
        /// the completion event stored in 'eSystemRunCompete', if anyone has subscribed.
        /// </summary>
        private void H_SystemRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                // The completion is logged before the event is raised, so the log line is written
                // even if a subscriber then throws. That exception is caught and logged below.
                arrLog = new ArrayList();
                arrLog.Add("PC 启动设备 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogFile, LogTypeName);

                // The field is null when nobody has subscribed; the check avoids a
                // NullReferenceException. The event is raised with no arguments, and the
                // ActionEventArgs parameter is ignored.
                if (eSystemRunCompete != null)
                {
                    eSystemRunCompete.Invoke();
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp);
            }
        }
        #endregion
    }
}
