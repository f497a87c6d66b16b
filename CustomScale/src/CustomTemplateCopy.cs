/*
 * Runs one scale station in the UI. The constructor reads systemSetting.CommType, builds the
 * matching scale object and wires its completion events to one shared set of Scale_ handlers. It
 * then sets up barcode checking, the lock display, material download and the scale queue. Alarm,
 * measuring-flag and machine-parameter notices are sent to handlers that change the run state, the
 * work-order batch counter and the newest queued batch. RunButtonAttribute holds the run button's
 * title, colours and enabled flag, and switches between the error look and the state look as the
 * link connects and drops.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using DriverServiceEx.Device;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using System.Windows.Threading;
using CustomScale.Business.CustomModel;
using CustomScale.Business.Common;
using CustomScale.Business.PropertyUI;
using CustomScale.Business.CustomScale;
using System.Data;
using System.Linq;
using Common;
namespace CustomScale
{
    public partial class CustomTemplateCopy : Control
    {

        #region 用于处理指示灯状态信息
        private RunButtonAttributeNotify RunButtonAttribute = new RunButtonAttributeNotify();//需要手动初始化
        /// <summary>
        /// Starts at Error, so the control counts as disconnected until Scale_ConnectionComplete
        /// reports a link; that handler compares against this field to decide whether a change is
        /// due.
        /// </summary>
        public RunningState runningState = RunningState.Error;
        /// <summary>
        /// Backing value for the MState property, which starts at IDLE; this is the machine state
        /// set by the pause and manual flags, separate from runningState.
        /// </summary>
        private RunningState _MState = RunningState.IDLE;


        /// <summary>
        /// 状态改变时所显示的颜色
        /// </summary>
        private SolidColorBrush IDLEBackgroundColor = new SolidColorBrush(Color.FromRgb(230, 146, 4));
        /// <summary>
        /// IDLE and PAUSE share the orange background RGB(230,146,4), and only their text colour
        /// tells them apart: white for IDLE, black for PAUSE.
        /// </summary>
        private SolidColorBrush IDLEForegroundColor = new SolidColorBrush(Colors.White);
        private SolidColorBrush READYBackgroundColor = new SolidColorBrush(Color.FromRgb(0, 51, 153));
        private SolidColorBrush READYForegroundColor = new SolidColorBrush(Colors.White);
        /// <summary>
        /// RUNNING and MANUAL share the green background RGB(102,204,0); RUNNING uses black text
        /// and MANUAL uses white.
        /// </summary>
        private SolidColorBrush RUNNINGBackgroundColor = new SolidColorBrush(Color.FromRgb(102, 204, 0));
        private SolidColorBrush RUNNINGForegroundColor = new SolidColorBrush(Colors.Black);
        private SolidColorBrush PAUSEBackgroundColor = new SolidColorBrush(Color.FromRgb(230, 146, 4));
        private SolidColorBrush PAUSEForegroundColor = new SolidColorBrush(Colors.Black);
        private SolidColorBrush MANUALBackgroundColor = new SolidColorBrush(Color.FromRgb(102, 204, 0));
        private SolidColorBrush MANUALForegroundColor = new SolidColorBrush(Colors.White);
        /// <summary>
        /// Pure red, used both for the starting button and whenever the link drops.
        /// </summary>
        private SolidColorBrush ErrorBackgroundColor = new SolidColorBrush(Color.FromRgb(255, 0, 0));
        private SolidColorBrush ErrorForegroundColor = new SolidColorBrush(Colors.White);
        #endregion


        #region 配方下载处理队列
        /// <summary>
        /// 每次秤称量之后显示前两个批
        /// </summary>
        public Queue<WorkBatch> QueueWorkBatchs = new Queue<WorkBatch>();//依据队列的先进先出原则进行限制
        /// <summary>
        /// 主要是针对药棉胖桶的情况
        /// </summary>
        public List<ConduitModel> listConduitModels = new List<ConduitModel>();//秤和导料槽对应  没有配方下载，有秤请求或者导料槽切完，将此导料槽清零，保证配方写入正常
        #endregion

        #region 计量状态

        /// <summary>
        /// Starts at MeasuringDefault; nothing in this part of the class changes it.
        /// </summary>
        private NextMeasuringEnum CurrentMeasuringFlag = NextMeasuringEnum.MeasuringDefault;

        #endregion

        #region 从设备读取的数据库，不存储数据库中

        /// <summary>
        /// 系统复位初始化加载信息 forfbs 
        /// </summary>
        protected Dictionary<int, bool> dicSystemResetInitLoad = new Dictionary<int, bool>();

        #endregion

        #region  显示当前的相应信息
        /// <summary>
        /// 当前批重？
        /// </summary>
        public BucketRealValueNotify bucketRealValueNotify = new BucketRealValueNotify();
        /// <summary>
        /// 秤前批重？
        /// </summary>
        public MeasuringRealValueNotify MeasuringRealValue = new MeasuringRealValueNotify();
        /// <summary>
        /// 报警消息
        /// </summary>
        public AlarmNotify Alarm = new AlarmNotify();
        /// <summary>
        /// 机器参数
        /// </summary>
        public MachineParametersNotify MachineParametersNotify = new MachineParametersNotify();
        /// <summary>
        /// 条码信息
        /// </summary>
        public BarcodeNotify BarcodeNotify = new BarcodeNotify();

        /// <summary>
        /// 数据上传保存数据库
        /// </summary>
        protected List<GetDataCompleteModel> listDataUpLoads = new List<GetDataCompleteModel>();
        #endregion

        #region 工单信息
        /// <summary>
        /// 当前工单
        /// </summary>
        public WorkOrderModel CurrentWorkOrder = new WorkOrderModel();
        #endregion

        #region 配方信息写入
        /// <summary>
        /// 配方信息转换类
        /// </summary>
        private AutoScale.Business.PropertyUI.ConvertHelper<FormulaDetailModel> chFormulaDetailModel = new AutoScale.Business.PropertyUI.ConvertHelper<FormulaDetailModel>();
        #endregion

        #region  数据层

        /// <summary>
        /// These business-layer objects are created once per control, together with the control
        /// itself.
        /// </summary>
        protected AutoScale.BLL.Forms.B_WorkOrder b_WorkOrder = new AutoScale.BLL.Forms.B_WorkOrder();
        protected AutoScale.BLL.Forms.B_WeighingRecord b_WeighingRecord = new AutoScale.BLL.Forms.B_WeighingRecord();
        private AutoScale.BLL.Forms.B_MaterialAndBucket bmb = new AutoScale.BLL.Forms.B_MaterialAndBucket();
        private AutoScale.BLL.Forms.B_Alarm b_alarm = new AutoScale.BLL.Forms.B_Alarm();


        #endregion


        /// <summary>
        /// The order of steps matters: the button is first set to the disabled error look, the
        /// settings are stored, then the scale for the chosen link is built and subscribed, and
        /// only after that do the link-independent setup calls run. An exception at any step jumps
        /// to the catch, so all later steps are skipped and the constructor still returns normally.
        /// </summary>
        public CustomTemplateCopy(Common.PrintBarcode printBarcode, PrintBarcode printErrorBarcode, SystemSetting systemSetting)
        {
            try
            {
                //程序中不可以存在值为空的情况注意！！
                RunButtonAttribute.TitleName = Application.Current.FindResource("W0514").ToString();
                // The button starts disabled with the error colours and the W0514 resource title.
                // This matches runningState's starting value of Error, so the first successful
                // connection notice moves it out of that look.
                RunButtonAttribute.Background = this.ErrorBackgroundColor;
                RunButtonAttribute.Foreground = this.ErrorForegroundColor;
                RunButtonAttribute.Enable = false;




                // These assignments must come before InitBarcodeScan, because it reads
                // this.systemSetting. Inside the branches below, systemSetting is the constructor
                // parameter, which holds the same object.
                this.systemSetting = systemSetting;
                this.printBarcode = printBarcode;
                this.printErrorBarcode = printErrorBarcode;

                ///这个一定要注意！绑定相应属性
                this.Alarm.FirstScaleBatchCannelEvent += new AlarmNotify.FirstScaleBatchCannelEventArgs(Alarm_FirstScaleBatchCannelEvent);
                this.Alarm.ScaleAlarmEvent += new AlarmNotify.ScaleAlarmEventArgs(Alarm_ScaleAlarmEvent);
                this.bucketRealValueNotify.MeasuringFlagChangeEvent += new BucketRealValueNotify.MeasuringFlagChangeEventArgs(bucketRealValueNotify_MeasuringFlagChangeEvent);
                this.MachineParametersNotify.AttributeChange += new MachineParametersNotify.AttributeChangeEventArgs(MachineParametersNotify_AttributeChange);

                // CommType 0 uses VELRINIXScale from the device XML, 1 uses OPCScale and 2 uses
                // VanScale. Any other value creates no scale and subscribes no events, yet the
                // setup steps below the branches still run.
                if (systemSetting.CommType == 0)
                {
                    //读取不同种类的秤信息
                    deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == "Scale01").FirstOrDefault();
                    // If no device is named "Scale01", deviceService is null and is passed to
                    // VELRINIXScale as it is.
                    velrinixScale = new VELRINIXScale(deviceService);
                    // Every scale event is wired to the same Scale_ handler names used by the OPC
                    // and VanScale branches, so the handler logic is shared across links and only
                    // the subscription code differs.
                    velrinixScale.RealTimeValue += new VELRINIXScale.RealTimeValueEventArgs(Scale_RealTimeValue);
                    velrinixScale.FormulaAutoWriteComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_FormulaAutoWriteComplete);
                    velrinixScale.FormulaManualWriteComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_FormulaManualWriteComplete);
                    velrinixScale.FormulaReceiveOFFComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_FormulaReceiveOFFComplete);
                    velrinixScale.FormulaReceiveONComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_FormulaReceiveONComplete);
                    velrinixScale.FormulaRequestComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_FormulaRequestComplete);

                    ////数据上传绑定
                    velrinixScale.DataUpLoadBucketComplete += new VELRINIXScale.DataUpLoadEventArgs(Scale_DataUpLoadBucketComplete);
                    velrinixScale.DataUpLoadMeasureBucketComplete += new VELRINIXScale.DataUpLoadEventArgs(Scale_DataUpLoadMeasureBucketComplete);
                    velrinixScale.DataUpLoadReceiveOFFComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_DataUpLoadReceiveOFFComplete);
                    velrinixScale.DataUpLoadReceiveONComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_DataUpLoadReceiveONComplete);
                    velrinixScale.DataUpLoadRequestComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_DataUpLoadRequestComplete);

                    //系统运行绑定
                    velrinixScale.SystemRunComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_SystemRunComplete);
                    velrinixScale.SystemRestartComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_SystemRestartComplete);
                    velrinixScale.SystemResetComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_SystemResetComplete);
                    velrinixScale.NextMeasurementFlagComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_NextMeasurementFlagComplete);


                    //人工配料程序
                    velrinixScale.ManualMeasuringSignalWriteComplete += new VELRINIXScale.ManualMeasuringSignalWriteCompleteEventArgs(Scale_ManualMeasuringSignalWriteComplete);

                    //参数保存
                    velrinixScale.SaveParameterComplete += new VELRINIXScale.SaveParameterActionEventArgs(Scale_SaveParameterComplete);
                    velrinixScale.GetBoolenParameterComplete += new VELRINIXScale.GetBoolenValueEventArgs(Scale_GetBoolenParameterComplete);
                    velrinixScale.GetDoubleParameterComplete += new VELRINIXScale.GetDoubleValueEventArgs(Scale_GetDoubleParameterComplete);


                    //防呆方案写入
                    velrinixScale.ScanWriteComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_ScanWriteComplete);
                    //防呆方案写0
                    velrinixScale.ScanResetFlagComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_ScanResetFlagComplete);
                    //防呆桶1清零
                    velrinixScale.ScanResetBucketNoComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_ScanResetBucketNoComplete);
                    // Two statements share this line: the connection handler is subscribed, then
                    // GetMaterialStock(true) runs. Both it and the SystemReset call below run only
                    // for CommType 0.
                    velrinixScale.ConnectionComplete += new VELRINIXScale.ConnectionEventArgs(Scale_ConnectionComplete); GetMaterialStock(true);
                    //启动预处理
                    SystemReset();
                }
                else if (systemSetting.CommType == 1)
                {
                    //读取不同种类的秤信息
                    OPCDeviceService.Device.Server opcDeviceService = LoadDeviceXml.listOPCDeviceServices.Where(n => n.Name == "Scale01").FirstOrDefault();
                    // If no OPC server is named "Scale01", opcDeviceService is null and this line
                    // throws. The catch then logs the error, and barcode setup, lock display,
                    // material download and queue setup are all skipped.
                    DeviceSeviceChannel = opcDeviceService.listChannels.Where(n=>n.LineNo=="1").FirstOrDefault();
                    opcScale = new OPCScale(systemSetting);
                    opcScale.FormulaAutoWriteComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaAutoWriteComplete);
                    opcScale.FormulaManualWriteComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaManualWriteComplete);
                    opcScale.FormulaReceiveOFFComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaReceiveOFFComplete);
                    opcScale.FormulaReceiveONComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaReceiveONComplete);
                    opcScale.FormulaRequestComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaRequestComplete);
                    ////数据上传绑定
                    opcScale.DataUpLoadBucketComplete += new OPCScale.DataUpLoadEventArgs(Scale_DataUpLoadBucketComplete);
                    opcScale.DataUpLoadMeasureBucketComplete += new OPCScale.DataUpLoadEventArgs(Scale_DataUpLoadMeasureBucketComplete);
                    opcScale.DataUpLoadReceiveOFFComplete += new OPCScale.DeviceActionEventArgs(Scale_DataUpLoadReceiveOFFComplete);
                    opcScale.DataUpLoadReceiveONComplete += new OPCScale.DeviceActionEventArgs(Scale_DataUpLoadReceiveONComplete);
                    opcScale.DataUpLoadRequestComplete += new OPCScale.DeviceActionEventArgs(Scale_DataUpLoadRequestComplete);
                    //系统运行绑定
                    opcScale.SystemRunComplete += new OPCScale.DeviceActionEventArgs(Scale_SystemRunComplete);
                    opcScale.SystemRestartComplete += new OPCScale.DeviceActionEventArgs(Scale_SystemRestartComplete);
                    opcScale.SystemResetComplete += new OPCScale.DeviceActionEventArgs(Scale_SystemResetComplete);
                    opcScale.NextMeasurementFlagComplete += new OPCScale.DeviceActionEventArgs(Scale_NextMeasurementFlagComplete);//会涉及到是否发下去一个指令的问题
                    // RealTimeValue, ScaleRealTimeValue and PCAlarmComplete are subscribed only
                    // for the OPC link. The VELRINIX link uses Scale_RealTimeValue, and VanScale
                    // subscribes no real-time handler here.
                    opcScale.RealTimeValue += new OPCScale.RealTimeValueEventArgs(opcScale_RealTimeValue);
                    opcScale.ScaleRealTimeValue += new OPCScale.DataUpLoadEventArgs(opcScale_ScaleRealTimeValue);
                    opcScale.PCAlarmComplete += new OPCScale.DeviceActionEventArgs(opcScale_PCAlarmComplete);

                    //人工配料程序
                    opcScale.ManualMeasuringSignalWriteComplete += new OPCScale.ManualMeasuringSignalWriteCompleteEventArgs(Scale_ManualMeasuringSignalWriteComplete);

                    //参数保存
                    opcScale.GetBoolenParameterComplete += new OPCScale.GetBoolenValueEventArgs(Scale_GetBoolenParameterComplete);
                    opcScale.GetDoubleParameterComplete += new OPCScale.GetDoubleValueEventArgs(Scale_GetDoubleParameterComplete);
                    opcScale.SaveParameterComplete += new OPCScale.SaveParameterActionEventArgs(Scale_SaveParameterComplete);

                    ///防呆方案分 
                    ////防呆方案写入
                    opcScale.ScanWriteComplete += new OPCScale.DeviceActionEventArgs(Scale_ScanWriteComplete);
                    ////防呆方案写0
                    opcScale.ScanResetFlagComplete += new OPCScale.DeviceActionEventArgs(Scale_ScanResetFlagComplete);
                    ////防呆桶1清零
                    opcScale.ScanResetBucketNoComplete += new OPCScale.DeviceActionEventArgs(Scale_ScanResetBucketNoComplete);
                    opcScale.ConnectionComplete += new OPCScale.ConnectionEventArgs(Scale_ConnectionComplete);
                    // For the OPC and VanScale links, the system-reset initial load is reported
                    // through SystemResetInitLoadComplete. The VELRINIX branch calls SystemReset
                    // directly instead.
                    opcScale.SystemResetInitLoadComplete += new OPCScale.DeviceActionEventArgs(Scale_SystemResetInitLoadComplete);
                }
                else if (systemSetting.CommType == 2)
                {
                    //读取不同种类的秤信息
                    SubChannel = SubsystemSetting.IDeviceService.ListItems.Where(n => n.LineNo == "1").FirstOrDefault();
                    subScale = new VanScale(systemSetting);
                    subScale.FormulaAutoWriteComplete += new VanScale.DeviceActionEventArgs(Scale_FormulaAutoWriteComplete);
                    subScale.FormulaManualWriteComplete += new VanScale.DeviceActionEventArgs(Scale_FormulaManualWriteComplete);
                    subScale.FormulaReceiveOFFComplete += new VanScale.DeviceActionEventArgs(Scale_FormulaReceiveOFFComplete);
                    subScale.FormulaReceiveONComplete += new VanScale.DeviceActionEventArgs(Scale_FormulaReceiveONComplete);
                    subScale.FormulaRequestComplete += new VanScale.DeviceActionEventArgs(Scale_FormulaRequestComplete);
                    ////数据上传绑定
                    subScale.DataUpLoadBucketComplete += new VanScale.DataUpLoadEventArgs(Scale_DataUpLoadBucketComplete);
                    subScale.DataUpLoadMeasureBucketComplete += new VanScale.DataUpLoadEventArgs(Scale_DataUpLoadMeasureBucketComplete);
                    subScale.DataUpLoadReceiveOFFComplete += new VanScale.DeviceActionEventArgs(Scale_DataUpLoadReceiveOFFComplete);
                    subScale.DataUpLoadReceiveONComplete += new VanScale.DeviceActionEventArgs(Scale_DataUpLoadReceiveONComplete);
                    subScale.DataUpLoadRequestComplete += new VanScale.DeviceActionEventArgs(Scale_DataUpLoadRequestComplete);
                    //系统运行绑定
                    subScale.SystemRunComplete += new VanScale.DeviceActionEventArgs(Scale_SystemRunComplete);
                    subScale.SystemRestartComplete += new VanScale.DeviceActionEventArgs(Scale_SystemRestartComplete);
                    subScale.SystemResetComplete += new VanScale.DeviceActionEventArgs(Scale_SystemResetComplete);
                    subScale.NextMeasurementFlagComplete += new VanScale.DeviceActionEventArgs(Scale_NextMeasurementFlagComplete);//会涉及到是否发下去一个指令的问题

                    //人工配料程序
                    subScale.ManualMeasuringSignalWriteComplete += new VanScale.ManualMeasuringSignalWriteCompleteEventArgs(Scale_ManualMeasuringSignalWriteComplete);

                    //参数保存
                    subScale.GetBoolenParameterComplete += new VanScale.GetBoolenValueEventArgs(Scale_GetBoolenParameterComplete);
                    subScale.GetDoubleParameterComplete += new VanScale.GetDoubleValueEventArgs(Scale_GetDoubleParameterComplete);
                    subScale.SaveParameterComplete += new VanScale.SaveParameterActionEventArgs(Scale_SaveParameterComplete);
                    ///防呆方案分 
                    ////防呆方案写入
                    subScale.ScanWriteComplete += new VanScale.DeviceActionEventArgs(Scale_ScanWriteComplete);
                    ////防呆方案写0
                    subScale.ScanResetFlagComplete += new VanScale.DeviceActionEventArgs(Scale_ScanResetFlagComplete);
                    ////防呆桶1清零
                    subScale.ScanResetBucketNoComplete += new VanScale.DeviceActionEventArgs(Scale_ScanResetBucketNoComplete);
                    subScale.ConnectionComplete += new VanScale.ConnectionEventArgs(Scale_ConnectionComplete);
                    subScale.SystemResetInitLoadComplete += new VanScale.DeviceActionEventArgs(Scale_SystemResetInitLoadComplete);
                }
                //防呆配料osr 增加防呆溢出情况(其实无论什么情况都可视为防呆，要依据下发的物料情况进行还原！）
                InitBarcodeScan();

                //载入加载报警信息
                ShowLockBucket();


                //开通下载物料功能
                GetMaterialBucket();

                // This runs last, after the scale object and its events exist.
                InitScaleQueue();
            }
            catch (Exception ex)
            {
                // Errors are only logged and not rethrown, so a failed setup leaves the control
                // existing with whatever was set up before the failure.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.S_ERROR);
            }
        }

        /// <summary>
        /// Connection notices from every link type come here. Value true means connected.
        /// </summary>
        private void Scale_ConnectionComplete(bool Value)
        {
            try
            {
                if (Value == true)
                {
                    // On reconnect, this acts only when the control is in Error. Assigning MState
                    // to itself runs its setter again with the unchanged machine state, and no
                    // line in this handler changes runningState on reconnect.
                    if (this.runningState == RunningState.Error)
                    {
                        MState = MState;
                    }
                }
                else
                {
                    // The guard means repeated disconnect notices rewrite the button only once.
                    // The first one turns it red, disables it and sets runningState to Error.
                    if (this.runningState != RunningState.Error)
                    {
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0514").ToString();
                        RunButtonAttribute.Background = ErrorBackgroundColor;
                        RunButtonAttribute.Foreground = this.ErrorForegroundColor;
                        RunButtonAttribute.Enable = false;
                        runningState = RunningState.Error;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.S_ERROR);
            }
        }

        private void InitBarcodeScan()
        {
            try
            {
                // Barcode foolproofing is set up only when systemSetting.FoolProofing is true;
                // otherwise this method leaves BarcodeScanning unassigned. It shares
                // bucketRealValueNotify with the scale code, so both work from the same bucket
                // values.
                if (systemSetting.FoolProofing)
                {
                    BarcodeScanning = new BarcodeScanning(bucketRealValueNotify, this.systemSetting);
                    BarcodeScanning.ScanBarcodeComplete += new BarcodeScanning.ScanBarcodeCompleteEventArgs(BarcodeScanning_ScanBarcodeComplete);
                    BarcodeScanning.AddBarcodeComplete += new BarcodeScanning.ScanBarcodeCompleteEventArgs(BarcodeScanning_AddBarcodeComplete);
                    BarcodeScanning.ScanBarcodeOKTimerEnd += new BarcodeScanning.ScanBarcodeTimerCompleteEventArgs(BarcodeScanning_ScanBarcodeOKTimerEnd);
                    BarcodeScanning.BucketNOTimerEnd += new BarcodeScanning.ScanBarcodeTimerCompleteEventArgs(BarcodeScanning_BucketNOTimerEnd);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.S_ERROR);
            }

        }

        /// <summary>
        /// Passes the measuring-flag change from bucketRealValueNotify on to OnMeasuringFlagChange
        /// with its arguments unchanged.
        /// </summary>
        private void bucketRealValueNotify_MeasuringFlagChangeEvent(bool MeasuringFlag,int BucketNo, object obj)
        {
            this.OnMeasuringFlagChange(MeasuringFlag,BucketNo, obj);
        }

        void Alarm_ScaleAlarmEvent(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                // Only MeasuringSurplus, ScaleWeightChecking and Abnormal get extra handling, and
                // only when AlarmFlag is true, meaning the alarm is raised rather than cleared.
                // Every other type falls through with no action here.
                switch (AlarmType)
                {
                    case AlarmEnum.None:
                        break;
                    case AlarmEnum.TimeOut:
                        break;
                    case AlarmEnum.MeasuringSurplus:
                    case AlarmEnum.ScaleWeightChecking:
                    case AlarmEnum.Abnormal:
                        if (AlarmFlag == true)
                        {
                            this.OnMeasuringAlarm(AlarmType, BucketNo, ScaleNo);
                        }
                        break;
                    case AlarmEnum.MotorOverload:
                        break;
                    case AlarmEnum.StableTimeOut:
                        break;
                    case AlarmEnum.OtherAlarm:
                        break;
                }


                //显示系统报警
                OnAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, obj);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.S_ERROR);
            }
        }

        /// <summary>
        /// A秤首批取消计量事件
        /// </summary>
        void Alarm_FirstScaleBatchCannelEvent()
        {
            // Handles cancellation of the A scale's first batch by undoing the newest entry in
            // QueueWorkBatchs. A Queue enumerates from oldest to newest, so LastOrDefault gives
            // the most recently enqueued batch. The Count check keeps it from being null.
            try
            {
                //A秤首批取消计量，还原工单反馈
                if (QueueWorkBatchs.Count > 0)
                {
                    // The batch is reset to 0, marked as not weighing and flagged with a batch
                    // alarm.
                    QueueWorkBatchs.LastOrDefault().CurrentBatch = 0;
                    QueueWorkBatchs.LastOrDefault().isWeighing = false;
                    QueueWorkBatchs.LastOrDefault().BatchAlarm = true;
                    // The work order is rolled back only if it has a number and the newest batch
                    // is not already marked as an empty barrel. In that case CurrentBatch steps
                    // back by one, for example 5 to 4, and the order is flagged as a failed
                    // barrel.
                    if (this.CurrentWorkOrder.WorkOrderNo != "" &&
    QueueWorkBatchs.LastOrDefault().isEmptyBarrel == false)//不是空桶发送时下一桶，
                    {
                        CurrentWorkOrder.CurrentBatch = CurrentWorkOrder.CurrentBatch - 1;
                        CurrentWorkOrder.IsFailureBarrel = true;
                    }
                    // Marking the batch as an empty barrel means a second cancel notice for the
                    // same batch fails the check above. The work-order counter is therefore
                    // decremented only once per batch.
                    QueueWorkBatchs.LastOrDefault().isEmptyBarrel = true;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.S_ERROR);
            }

        }

        void MachineParametersNotify_AttributeChange(MachineParametersChangeEnum MachineParametersType, bool Flag)
        {
            // Pause and Manual each have two values. Pause true sets Pause and pause false sets
            // RUNNING, whatever the state was before pausing. Manual true sets MANUAL and manual
            // false sets IDLE. Any other parameter type is ignored. This handler has no try/catch,
            // so an exception from the MState setter reaches whatever raised AttributeChange.
            switch (MachineParametersType)
            {
                case MachineParametersChangeEnum.Pause:
                    if (Flag == true)
                    {
                        this.MState = RunningState.Pause;
                    }
                    else
                    {
                        this.MState = RunningState.RUNNING;//有可能在无此工单的情况下进行生成此工单？
                    }
                    break;
                case MachineParametersChangeEnum.Manual:
                    if (Flag == true)
                    {
                        this.MState = RunningState.MANUAL;
                    }
                    else
                    {
                        this.MState = RunningState.IDLE;
                    }
                    break;

            }
        }


    }
}
