/*
 * Drives an automatic weighing station from one WPF control. A single start button's text, colours
 * and enabled state follow a running-state machine. Work orders are read from the database and
 * expanded into one formula row per conduit. Those rows are copied into a fixed-length queue of
 * batches, one slot per scale, and integer-keyed signal dictionaries are mapped onto notify
 * objects by building property names and finding them through reflection. Device-facing actions go
 * through protected virtual ON_VO_ hooks that a derived class overrides, while ON_CM_ methods
 * react to controller results. Database writes run on BackgroundWorker threads whose completion
 * handlers raise the public change events. The constructor must run first: it paints the Error
 * button and builds the conduit list and batch queue that the click handler and batch logic read.
 */
using Common;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using System;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using CustomScale.Business.PropertyUI;
using CustomScale.Business.CustomModel;
using System.Collections.Generic;
using System.Windows;
using System.Reflection;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using WorkOrderModel = CustomScale.Business.CustomModel.WorkOrderModel;
using CustomScale.Business.SystemConfig;
using System.Reflection.Emit;
using System.Data;
using CustomScale.Business.CustomScale;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;
using LogType = Common.Log.LogType;
using PrintWord = Common.PrintBarcode.PrintWord;

namespace CustomScale
{
    [TemplatePart(Name = "PART_ButtonStart", Type = typeof(Button))]
    public partial class CustomTemplate : System.Windows.Controls.Control
    {

        /// <summary>
        /// Points WPF's default style lookup at this type, so the theme template for CustomTemplate
        /// is applied and can supply the PART_ButtonStart part.
        /// </summary>
        static CustomTemplate()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomTemplate), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }

        /// <summary>
        /// Runs when the template is applied. It hooks the click and binds five button properties
        /// to RunButtonAttribute, so every later change to that notify object repaints the button.
        /// Until then the button shows whatever the constructor put there: the disabled Error
        /// appearance.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                // GetTemplateChild returns null when the part is absent, and the cast passes null
                // through, so the guard below skips wiring. A part of another type makes the cast
                // throw, and the exception is logged.
                btnStart = (Button)GetTemplateChild("PART_ButtonStart");
                if (btnStart != null)
                {
                    btnStart.Click += new RoutedEventHandler(btnStart_Click);
                    // Each binding names RunButtonAttribute as its Source, so the control's
                    // DataContext plays no part in the button's appearance.
                    BindingOperations.SetBinding(btnStart, Button.ContentProperty, new Binding("TitleName") { Source = this.RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, Button.BackgroundProperty, new Binding("Background") { Source = this.RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, Button.ForegroundProperty, new Binding("Foreground") { Source = this.RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, Button.IsEnabledProperty, new Binding("Enable") { Source = this.RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, Button.FontSizeProperty, new Binding("FontSize") { Source = this.RunButtonAttribute });
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        /// <summary>
        /// Keeps the button text proportional to the control height. For example, a height of 100
        /// gives a font size of 40. Zero or negative sizes, such as those of a collapsed control,
        /// leave the font size unchanged.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            try
            {
                double width = sizeInfo.NewSize.Width;
                double heigth = sizeInfo.NewSize.Height;
                if (width <= 0 || heigth <= 0) return;
                RunButtonAttribute.FontSize = heigth / 2.5;
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        #region 按钮
        /// <summary>
        /// Stays null until OnApplyTemplate runs. The MState setter checks it, so a state set
        /// before the template exists changes neither the button nor runningState.
        /// </summary>
        Button btnStart;
        /// <summary>
        /// Shared binding source for the start button. The MState setter, ChangeLanguage,
        /// ON_CM_ConnectionComplete and the constructor write to it instead of touching btnStart.
        /// </summary>
        RunButtonAttributeNotify RunButtonAttribute = new RunButtonAttributeNotify();
        /// <summary>
        /// Holds the state the click handler and ChangeLanguage act on. It differs from _MState: it
        /// starts at Error and leaves Error only when the MState setter runs with a button present.
        /// A lost connection sets it back to Error while _MState keeps the last logical state, so
        /// the state can be restored on reconnect.
        /// </summary>
        public SystemEnum.RunningState runningState = SystemEnum.RunningState.Error;
        /// <summary>
        /// Backing field for MState. It starts at IDLE even though the button is first painted as
        /// Error.
        /// </summary>
        SystemEnum.RunningState _MState = SystemEnum.RunningState.IDLE;
        /// <summary>
        /// One brush pair per state. IDLE and PAUSE share a background colour, and RUNNING and
        /// MANUAL share a background but differ in foreground, so in those pairs the title text is
        /// what tells the states apart.
        /// </summary>
        private SolidColorBrush IDLEBackgroundColor = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
        private SolidColorBrush IDLEForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.White);
        private SolidColorBrush READYBackgroundColor = new SolidColorBrush(Color.FromRgb(0x00, 0x33, 0x99));
        private SolidColorBrush READYForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.White);
        private SolidColorBrush RUNNINGBackgroundColor = new SolidColorBrush(Color.FromRgb(0x66, 0xCC, 0x00));
        private SolidColorBrush RUNNINGForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.Black);
        private SolidColorBrush PAUSEBackgroundColor = new SolidColorBrush(Color.FromRgb(0xE6, 0x92, 0x04));
        private SolidColorBrush PAUSEForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.Black);
        private SolidColorBrush MANUALBackgroundColor = new SolidColorBrush(Color.FromRgb(0x66, 0xCC, 0x00));
        private SolidColorBrush MANUALForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.White);
        private SolidColorBrush ErrorBackgroundColor = new SolidColorBrush(Color.FromRgb(0xFF, 0x00, 0x00));
        private SolidColorBrush ErrorForegroundColor = new SolidColorBrush(System.Windows.Media.Colors.White);


        /// <summary>
        /// The setter always stores the value. It repaints only when the button exists, and only
        /// for IDLE, Ready, RUNNING, Pause and MANUAL; each of these enables the button and copies
        /// the state into runningState. Error and any other value change _MState alone. If a
        /// FindResource key is missing, it throws before anything else in that case is set, so the
        /// button and runningState keep their previous values and the exception is logged.
        /// </summary>
        public SystemEnum.RunningState MState
        {
            get
            {
                return _MState;
            }
            set
            {
                _MState = value;
                if (btnStart != null)
                {
                    try
                    {
                        switch (value)
                        {
                            case SystemEnum.RunningState.IDLE:
                                RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0510").ToString();
                                RunButtonAttribute.Background = IDLEBackgroundColor;
                                RunButtonAttribute.Foreground = IDLEForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.IDLE;
                                break;
                            case SystemEnum.RunningState.Ready:
                                RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0511").ToString();
                                RunButtonAttribute.Background = READYBackgroundColor;
                                RunButtonAttribute.Foreground = READYForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.Ready;
                                break;
                            case SystemEnum.RunningState.RUNNING:
                                RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0512").ToString();
                                RunButtonAttribute.Background = RUNNINGBackgroundColor;
                                RunButtonAttribute.Foreground = RUNNINGForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.RUNNING;
                                break;
                            case SystemEnum.RunningState.Pause:
                                RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0513").ToString();
                                RunButtonAttribute.Background = PAUSEBackgroundColor;
                                RunButtonAttribute.Foreground = PAUSEForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.Pause;
                                break;
                            case SystemEnum.RunningState.MANUAL:
                                RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0515").ToString();
                                RunButtonAttribute.Background = MANUALBackgroundColor;
                                RunButtonAttribute.Foreground = MANUALForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.MANUAL;
                                break;
                        }
                    }
                    catch (Exception ee)
                    {
                        Log.GetIns().WriteErrorLog(ee, LogType.ERROR);
                    }
                }
            }
        }

        /// <summary>
        /// Acts on runningState, not MState, so a button showing Error ignores clicks even when
        /// _MState still holds RUNNING. Ready and Error do nothing. RUNNING and Pause call
        /// ON_VO_SystemPause with true and false without changing MState here. In this class, the
        /// Pause and RUNNING states are set by MachineParametersNotify_AttributeChange.
        /// </summary>
        void btnStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                switch (runningState)
                {
                    case SystemEnum.RunningState.IDLE:
                        // With no LicenseEvent subscriber, or when the subscriber returns false,
                        // only a License error log is written and the state stays IDLE.
                        if (LicenseEvent != null)
                        {
                            // LicenseEvent returns a bool. When several handlers are attached, C#
                            // multicast invocation returns only the last handler's result.
                            if (LicenseEvent(null))
                            {
                                BarcodeNotify.Dispose();
                                // The && short-circuits, so GetWorkOrder runs only after
                                // MSWorkOrderStartCheck passes. Ready is set only when a work
                                // order was loaded into CurrentWorkOrder, and ON_VO_SystemRun
                                // follows it.
                                if (MSWorkOrderStartCheck() && GetWorkOrder())
                                {
                                    MState = SystemEnum.RunningState.Ready;
                                    ON_VO_SystemRun();
                                }
                            }
                            else
                            {
                                arrLog = new ArrayList(); arrLog.Add("加密狗无效");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.ERROR, "License");
                            }
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("没有调用加密狗事件");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.ERROR, "License");
                        }
                        break;
                    case SystemEnum.RunningState.Ready:
                        break;
                    case SystemEnum.RunningState.RUNNING:
                        ON_VO_SystemPause(true);
                        break;
                    case SystemEnum.RunningState.Pause:
                        ON_VO_SystemPause(false);
                        break;
                    case SystemEnum.RunningState.MANUAL:
                        ON_VO_ClickManual();
                        break;
                    case SystemEnum.RunningState.Error:
                        break;
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        #endregion

        #region 事件
        /// <summary>
        /// 物料库存改变
        /// </summary>
        public event MaterialStockChangeEventArgs MaterialStockChange;
        /// <summary>
        /// Raised with null from the completion handlers of ON_CM_GetMaterialStock and
        /// GetMaterialBucket, on the UI thread that started the worker.
        /// </summary>
        public delegate void MaterialStockChangeEventArgs(object obj);
        /// <summary>
        /// 工单状态改变
        /// </summary>
        public event WorkOrderStateChangeEventArgs WorkOrderStateChange;
        /// <summary>
        /// Raised with null after every UpdateWorkOrderState background write, whether the database
        /// call succeeded or threw.
        /// </summary>
        public delegate void WorkOrderStateChangeEventArgs(object obj);
        /// <summary>
        /// 工单队列批次改变
        /// </summary>
        public event WorkOrderBatchChangeEventArgs WorkOrderBatchChange;
        /// <summary>
        /// Raised through QueueChange. It receives the order number and batch just placed in the
        /// newest queue slot, or an empty string and 0 when that slot gets no work order.
        /// </summary>
        public delegate void WorkOrderBatchChangeEventArgs(string workOrderNo, int Batch);
        /// <summary>
        ///  配方待选择事件
        /// </summary>
        public event ButtonActionEventArgs FormualToChoose;
        /// <summary>
        /// Raised with null by ON_CM_FormualToChoose when a subscriber exists.
        /// </summary>
        public delegate void ButtonActionEventArgs(object obj);

        /// <summary>
        /// 授权事件
        /// </summary>
        public event CustomActionEventArgs LicenseEvent;
        /// <summary>
        /// Gate for starting from IDLE in btnStart_Click. The returned bool decides whether a work
        /// order is loaded.
        /// </summary>
        public delegate bool CustomActionEventArgs(object obj);

        #endregion

        #region 属性变量
        /// <summary>
        /// Fixed-length queue with one WorkBatch per scale, created in InitScaleQueue.
        /// RemoveStartAddEnd dequeues one slot and enqueues one, and InitQueueDispose disposes
        /// slots in place, so the count stays at ScaleNum. The last element is the newest batch;
        /// Alarm_FirstScaleBatchCannelEvent, ON_CM_SystemRunComplete and UpdateWorkOrderBatch act
        /// on it.
        /// </summary>
        public Queue<WorkBatch> QueueWorkBatchs = new Queue<WorkBatch>();
        /// <summary>
        /// One conduit per bucket: ScaleNum × EachScaleBucketNum entries built by InitScaleQueue.
        /// GetWorkOrder builds one formula row for each entry.
        /// </summary>
        public List<ConduitModel> listConduitModels = new List<ConduitModel>();
        /// <summary>
        /// The decision made by the previous ON_VO_JudgeNextMeasuringFlag call, which is also the
        /// input to the next one. ON_CM_SystemRunComplete resets it to MeasuringDefault.
        /// </summary>
        SystemEnum.NextMeasuringEnum CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.MeasuringDefault;
        protected SystemSetting systemSetting;
        protected PrintBarcode printBarcode;
        protected PrintBarcode printErrorBarcode;
        protected ArrayList arrLog;
        protected Dictionary<int, bool> dicSystemResetInitLoad = new Dictionary<int, bool>();

        /// <summary>
        /// Created only when systemSetting.FoolProofing is true at construction. Otherwise it stays
        /// null, and each member that uses it checks for null first.
        /// </summary>
        CustomScale.Business.CustomScale.BarcodeScanning BarcodeScanning;

        /// <summary>
        /// The UI-bound notify objects below expose numbered child properties such as
        /// BucketRealTimeValueNotify_NO_07. Methods in this class locate those properties by
        /// building the name and searching with reflection, so renaming a property silently breaks
        /// the mapping.
        /// </summary>
        public BucketRealValueNotify bucketRealValueNotify = new BucketRealValueNotify();
        public MeasuringRealValueNotify MeasuringRealValue = new MeasuringRealValueNotify();
        public AlarmNotify Alarm = new AlarmNotify();
        public MachineParametersNotify MachineParametersNotify = new MachineParametersNotify();
        public CustomScale.Business.PropertyUI.BarcodeNotify BarcodeNotify = new BarcodeNotify();

        /// <summary>
        /// Pending data-upload markers. ON_VO_GetScale2Weighing appends them with Title "1", and
        /// ON_VO_BucketWeighingValue flags the first one whose Title equals the LineNO text.
        /// </summary>
        protected List<GetDataCompleteModel> listDataUpLoads = new List<GetDataCompleteModel>();

        /// <summary>
        /// 当前批次
        /// </summary>
        public WorkOrderModel CurrentWorkOrder = new WorkOrderModel();

        /// <summary>
        /// Recreated each time its dialog is shown. The field keeps the most recent instance.
        /// </summary>
        protected FactoryConfigBase factoryConfigBase;
        protected SystemConfigBase systemConfigBase;
        /// <summary>
        /// Turns table rows from b_WorkOrder.GetWorkOrder into FormulaDetailModel objects for
        /// GetWorkOrder.
        /// </summary>
        AutoScale.Business.PropertyUI.ConvertHelper<FormulaDetailModel> chFormulaDetailModel = new AutoScale.Business.PropertyUI.ConvertHelper<FormulaDetailModel>();
        protected B_WorkOrder b_WorkOrder = new B_WorkOrder();
        protected B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();
        B_MaterialAndBucket bmb = new B_MaterialAndBucket();
        B_Alarm b_alarm = new B_Alarm();

        #endregion

        #region 构造函数
        /// <summary>
        /// Paints Error directly on RunButtonAttribute instead of going through MState, because
        /// btnStart is still null here and the MState switch has no Error case. The three settings
        /// are stored before anything that reads systemSetting. Every step shares one try, so an
        /// exception at any point skips all later steps; for example, a missing resource key leaves
        /// the conduit list and batch queue empty.
        /// </summary>
        public CustomTemplate(PrintBarcode printBarcode, PrintBarcode printErrorBarcode, SystemSetting systemSetting)
        {
            try
            {
                RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0514").ToString();
                RunButtonAttribute.Background = ErrorBackgroundColor;
                RunButtonAttribute.Foreground = ErrorForegroundColor;
                RunButtonAttribute.Enable = false;

                this.systemSetting = systemSetting;
                this.printBarcode = printBarcode;
                this.printErrorBarcode = printErrorBarcode;

                //两称位之间报警
                Alarm.FirstScaleBatchCannelEvent += new AlarmNotify.FirstScaleBatchCannelEventArgs(Alarm_FirstScaleBatchCannelEvent);
                //秤报警
                Alarm.ScaleAlarmEvent += new AlarmNotify.ScaleAlarmEventArgs(Alarm_ScaleAlarmEvent);
                //子线体备料完成
                bucketRealValueNotify.MeasuringFlagChangeEvent += new BucketRealValueNotify.MeasuringFlagChangeEventArgs(bucketRealValueNotify_MeasuringFlagChangeEvent);
                //机器参数改变
                MachineParametersNotify.AttributeChange += new MachineParametersNotify.AttributeChangeEventArgs(MachineParametersNotify_AttributeChange);

                // The order matters only for what reads systemSetting. Barcode scanning and lock
                // visibility both follow FoolProofing, GetMaterialBucket starts a background load,
                // and InitScaleQueue builds the conduit list and queue that GetWorkOrder and batch
                // handling use.
                InitBarcodeScan();
                ShowLockBucket();
                GetMaterialBucket();
                InitScaleQueue();
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        private void InitBarcodeScan()
        {
            try
            {
                // When FoolProofing is off, no scanner or scanner events exist, and
                // ManualQueryBarcode and ON_CM_ScanWriteComplete do nothing.
                if (systemSetting.FoolProofing)
                {
                    BarcodeScanning = new BarcodeScanning(bucketRealValueNotify, systemSetting);
                    BarcodeScanning.ScanBarcodeComplete += new BarcodeScanning.ScanBarcodeCompleteEventArgs(BarcodeScanning_ScanBarcodeComplete);
                    BarcodeScanning.AddBarcodeComplete += new BarcodeScanning.ScanBarcodeCompleteEventArgs(BarcodeScanning_AddBarcodeComplete);
                    BarcodeScanning.ScanBarcodeOKTimerEnd += new BarcodeScanning.ScanBarcodeTimerCompleteEventArgs(BarcodeScanning_ScanBarcodeOKTimerEnd);
                    BarcodeScanning.BucketNOTimerEnd += new BarcodeScanning.ScanBarcodeTimerCompleteEventArgs(BarcodeScanning_BucketNOTimerEnd);
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //开始备料
        private void bucketRealValueNotify_MeasuringFlagChangeEvent(bool MeasuringFlag, int BucketNo, object obj)
        {
            // Forwards the bucket flag change unchanged to the virtual hook. This handler has no
            // try, so an exception from an override reaches the code that raised the event.
            ON_VO_MeasuringFlagChange(MeasuringFlag, BucketNo, obj);
        }

        //秤报警
        private void Alarm_ScaleAlarmEvent(SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                // Only MeasuringSurplus, ScaleWeightChecking and Abnormal, and only while raised,
                // reach OnMeasuringAlarm. Every alarm type, raised or cleared, then reaches
                // OnAlarm, whose base version records only raised ones.
                switch (AlarmType)
                {
                    case AlarmEnum.None:
                        break;
                    case AlarmEnum.TimeOut:
                        break;
                    case AlarmEnum.MeasuringSurplus:
                    case AlarmEnum.ScaleWeightChecking:
                    case AlarmEnum.Abnormal:
                        if (AlarmFlag)
                        {
                            OnMeasuringAlarm(AlarmType, BucketNo, ScaleNo);
                        }
                        break;
                    case AlarmEnum.MotorOverload:
                        break;
                    case AlarmEnum.StableTimeOut:
                        break;
                    case AlarmEnum.OtherAlarm:
                        break;
                    default:
                        break;
                }
                OnAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, obj);
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //两称位之间报警
        private void Alarm_FirstScaleBatchCannelEvent()
        {
            try
            {
                // Cancels the newest batch. Its slot is reset to batch 0, marked not weighing and
                // flagged BatchAlarm. If a work order is active and the slot was not already an
                // empty barrel, the order's CurrentBatch is stepped back and IsFailureBarrel is
                // set, so the next ON_VO_JudgeNextMeasuringFlag re-issues the same batch number.
                // For example, a cancelled batch 5 drops the counter to 4, and the next judgement
                // raises it to 5 again.
                if (QueueWorkBatchs.Count > 0)
                {
                    QueueWorkBatchs.LastOrDefault().CurrentBatch = 0;
                    QueueWorkBatchs.LastOrDefault().isWeighing = false;
                    QueueWorkBatchs.LastOrDefault().BatchAlarm = true;
                    if (CurrentWorkOrder.WorkOrderNo != "" && !QueueWorkBatchs.LastOrDefault().isEmptyBarrel)
                    {
                        CurrentWorkOrder.CurrentBatch--;
                        CurrentWorkOrder.IsFailureBarrel = true;
                    }
                    // Set last on purpose. A second cancel event for the same slot then sees
                    // isEmptyBarrel and does not decrement the batch counter again.
                    QueueWorkBatchs.LastOrDefault().isEmptyBarrel = true;
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //机器参数改变
        private void MachineParametersNotify_AttributeChange(CustomScale.Business.Common.SystemManage.SystemEnum.MachineParametersChangeEnum MachineParametersType, bool Flag)
        {
            // Pause toggles between Pause and RUNNING, and Manual toggles between MANUAL and IDLE.
            // Leaving manual mode always lands on IDLE, whatever state preceded it. Other
            // parameter types are ignored, and this handler has no try of its own.
            switch (MachineParametersType)
            {
                case MachineParametersChangeEnum.Pause:
                    if (Flag)
                    {
                        MState = SystemEnum.RunningState.Pause;
                    }
                    else
                    {
                        MState = SystemEnum.RunningState.RUNNING;
                    }
                    break;
                case MachineParametersChangeEnum.Manual:
                    if (Flag)
                    {
                        MState = SystemEnum.RunningState.MANUAL;
                    }
                    else
                    {
                        MState = SystemEnum.RunningState.IDLE;
                    }
                    break;
            }

        }

        //自动运行结束
        protected void ON_CM_SystemRunComplete()
        {
            try
            {
                // Completes an automatic start. The flag is reset, CurrentWorkOrder (loaded by the
                // click handler's GetWorkOrder) is written into the newest queue slot as a first
                // run, which also writes order state 2, and the state becomes RUNNING.
                CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.MeasuringDefault;
                // An empty queue gives null here. When CurrentWorkOrder is set, UpdateEndQueue
                // then logs the resulting exception and returns false, and MState still becomes
                // RUNNING.
                UpdateEndQueue(QueueWorkBatchs.LastOrDefault(), true);
                MState = SystemEnum.RunningState.RUNNING;
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        protected void ON_CM_SystemRestartComplete()
        {
            try
            {

                // Restart clears the current order, then disposes every queue slot in place so the
                // queue length is kept. It writes state 1 with an empty order number and returns
                // to IDLE or MANUAL according to MachineParametersNotify.Auto. doMSResetEvent is
                // called last, after the state is set.
                CurrentWorkOrder.Dispose();
                InitQueueDispose();
                UpdateWorkOrderState("", 1);
                if (MachineParametersNotify.Auto)
                {
                    MState = SystemEnum.RunningState.IDLE;
                }
                else
                {
                    MState = SystemEnum.RunningState.MANUAL;
                }
                doMSResetEvent(null);
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //自动系统复位
        protected void ON_CM_SystemResetComplete()
        {
            try
            {
                // A completed reset leads straight into the restart hook. A derived class decides
                // what ON_VO_SystemRestart sends.
                ON_VO_SystemRestart();
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //配方选择
        protected void ON_CM_FormualToChoose()
        {
            // Raises FormualToChoose with a null argument; nothing happens without a subscriber.
            if (FormualToChoose != null)
            {
                FormualToChoose(null);
            }
        }

        //连接断开或重新连接
        protected void ON_CM_ConnectionComplete(bool Value)
        {
            try
            {
                // On a lost connection, Error is painted directly and runningState becomes Error,
                // but _MState is kept. On reconnect, MState = MState reruns the setter to repaint
                // that remembered state. Example: RUNNING, disconnect (Error shown, button
                // disabled), reconnect (RUNNING shown again). If _MState holds a value the setter
                // does not handle, such as Error, runningState stays Error and the button stays
                // disabled.
                if (Value)
                {
                    if (runningState == SystemEnum.RunningState.Error)
                    {
                        MState = MState;
                    }
                }
                else
                {
                    // The guard makes repeated disconnect notices cheap: once in Error, the
                    // resources are not reread.
                    if (runningState != SystemEnum.RunningState.Error)
                    {
                        RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0514").ToString();
                        RunButtonAttribute.Background = ErrorBackgroundColor;
                        RunButtonAttribute.Foreground = ErrorForegroundColor;
                        RunButtonAttribute.Enable = false;
                        runningState = SystemEnum.RunningState.Error;
                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //修改料桶工单
        protected void UpdateMeasuringBucketWorkOrderNo(string workOrderNo, int BucketNO)
        {
            try
            {
                // Builds the property name from the bucket number with two-digit padding: BucketNO
                // 7 looks up BucketRealTimeValueNotify_NO_07. An unknown number matches no
                // property and changes nothing. A number of 100 or more formats to three digits.
                Type tp = bucketRealValueNotify.GetType();
                PropertyInfo[] ps = tp.GetProperties();
                if (ps != null && ps.Count() > 0)
                {
                    PropertyInfo p = ps.FirstOrDefault(x => x.Name == "BucketRealTimeValueNotify_NO_" + string.Format("{0:00}", BucketNO));
                    if (p != null)
                    {
                        object s = p.GetValue(bucketRealValueNotify, null);
                        BucketRealTimeValueNotify brn = (BucketRealTimeValueNotify)s;
                        brn.WorkOrderNO = workOrderNo;
                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //配方写入
        public virtual void ON_CM_FormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
        }

        //计量称报警
        protected virtual void OnMeasuringAlarm(SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo)
        {
        }
        //报警
        protected virtual void OnAlarm(SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            // The base version stores only raised alarms; clearing an alarm writes nothing.
            // Overrides that still want the record should call this base.
            if (AlarmFlag)
            {
                AddAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, obj);
            }
        }

        //计量中实时更新称实时重量和备数
        protected virtual void ONRefreshMeasuringScaleRealValue(int ScaleNo, MeasuringScaleRealValueNotify measuringScaleRealValue)
        {
        }

        //报警记录
        protected void ON_CM_AlarmRealTime(Dictionary<int, bool> dicValue)
        {
            try
            {
                // Keys 1001–1015 set fields of MachineAlarm_NO_01, and 1502 sets Alarm.PCAlarm,
                // which ON_CM_GetMaterialStock compares against. Other keys are skipped here, and
                // the whole dictionary is then passed on, so one dictionary can mix machine keys
                // with the bucket and scale keys handled by ON_VO_AlarmRealTime.
                foreach (var key in dicValue.Keys)
                {
                    switch (key)
                    {
                        case 1001:
                            Alarm.MachineAlarm_NO_01.EmergencyStop = dicValue[key];
                            break;
                        case 1002:
                            Alarm.MachineAlarm_NO_01.AbnormalLifting = dicValue[key];
                            break;
                        case 1003:
                            Alarm.MachineAlarm_NO_01.TotalWeightOverproof = dicValue[key];
                            break;
                        case 1004:
                            Alarm.MachineAlarm_NO_01.PLC_Communication_PLC = dicValue[key];
                            break;
                        case 1005:
                            Alarm.MachineAlarm_NO_01.MotorOverload = dicValue[key];
                            break;
                        case 1006:
                            Alarm.MachineAlarm_NO_01.BarrelInsufficient = dicValue[key];
                            break;
                        case 1007:
                            Alarm.MachineAlarm_NO_01.BarrelDischarge = dicValue[key];
                            break;
                        case 1008:
                            Alarm.MachineAlarm_NO_01.DeliveryLocation = dicValue[key];
                            break;
                        case 1009:
                            Alarm.MachineAlarm_NO_01.ManualIllegal = dicValue[key];
                            break;
                        case 1010:
                            Alarm.MachineAlarm_NO_01.FailureBarrel = dicValue[key];
                            break;
                        case 1011:
                            Alarm.MachineAlarm_NO_01.ConveyorOverload = dicValue[key];
                            break;
                        case 1012:
                            Alarm.MachineAlarm_NO_01.RollerConveyorOverload = dicValue[key];
                            break;
                        case 1013:
                            Alarm.MachineAlarm_NO_01.AbnormalRollerConveyorOverload = dicValue[key];
                            break;
                        case 1014:
                            Alarm.MachineAlarm_NO_01.TroubleshootingPushRodCylinder = dicValue[key];
                            break;
                        case 1502:
                            Alarm.PCAlarm = dicValue[key];
                            break;
                        case 1015:
                            Alarm.MachineAlarm_NO_01.StackingTimeout = dicValue[key];
                            break;
                    }
                }
                // Always passes LineNO 1. The base ON_VO_AlarmRealTime ignores that number and
                // acts only on keys 1–24 and 101–512.
                ON_VO_AlarmRealTime(1, dicValue);
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }


        #endregion

        #region 窗体实现方法
        #region 配置
        #region 工厂配置

        //显示工厂配置
        public virtual void OnShowFactoryConfig(string Lanaguage)
        {
            try
            {
                // A new dialog is built on every call, with groups from
                // ON_VO_GetFactorySettingGroups, which returns null in this class. Handlers are
                // attached before ShowDialog because the dialog is modal and raises its save
                // events while open.
                factoryConfigBase = new FactoryConfigBase(ON_VO_GetFactorySettingGroups(), Lanaguage, systemSetting);
                factoryConfigBase.SaveBoolenValue += new FactoryConfigBase.SaveBoolenValueEventArgs(factoryConfigBase_SaveBoolenValue);
                factoryConfigBase.SaveDoubleValue += new FactoryConfigBase.SaveDoubleValueEventArgs(factoryConfigBase_SaveDoubleValue);
                factoryConfigBase.TagSelected += new FactoryConfigBase.TagSelectedEventArgs(factoryConfigBase_TagSelected);
                factoryConfigBase.ShowDialog();
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //保存双精度型参数
        protected virtual void factoryConfigBase_SaveDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            // The base version receives the factory dialog's double values and does nothing with
            // them.
            try
            {
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //保存Boolen型参数
        protected virtual void factoryConfigBase_SaveBoolenValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            // Factory boolean saves go straight to ON_VO_SaveBoolenValue; its base version is
            // empty.
            ON_VO_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
        }

        #endregion

        #region 系统配置

        //显示系统配置
        public virtual void OnShowSystemConfig(string Lanaguage)
        {
            try
            {
                // Same pattern as the factory dialog: a fresh modal dialog on each call, with
                // groups from ON_VO_GetSystemSettingGroups and handlers attached before it opens.
                systemConfigBase = new SystemConfigBase(ON_VO_GetSystemSettingGroups(), Lanaguage, systemSetting);
                systemConfigBase.SaveBoolenValue += new SystemConfigBase.SaveBoolenValueEventArgs(systemConfigBase_SaveBoolenValue);
                systemConfigBase.SaveDoubleValue += new SystemConfigBase.SaveDoubleValueEventArgs(systemConfigBase_SaveDoubleValue);
                systemConfigBase.TagSelected += new SystemConfigBase.TagSelectedEventArgs(systemConfigBase_TagSelected);
                systemConfigBase.ShowDialog();
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //保存双精度型参数

        protected virtual void systemConfigBase_SaveDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            // System-dialog double values go straight to ON_VO_SaveDoubleValue.
            ON_VO_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
        }

        //保存Boolen型参数
        protected virtual void systemConfigBase_SaveBoolenValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                // The base version branches on CommType 0, 1 and 2 and takes no action in any
                // branch, so boolean values from the system dialog have no effect unless a derived
                // class overrides this.
                if (systemSetting.CommType == 0)
                {


                }
                else if (systemSetting.CommType == 1)
                {


                }
                else if (systemSetting.CommType == 2)
                {
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        /// <summary>
        /// Tag selection in the factory dialog has no effect in the base version.
        /// </summary>
        protected virtual void factoryConfigBase_TagSelected(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
        protected virtual void systemConfigBase_TagSelected(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType)
        {
        }
        #endregion
        #endregion

        #region 工单
        #region 获取工单参数
        //获取工单参数
        private bool GetWorkOrder()
        {
            // Loads the next work order into CurrentWorkOrder and returns true on success.
            // CurrentWorkOrder is disposed first, even when nothing is found afterwards. The query
            // rows are grouped, and only the first group is used. The header comes from that
            // group's key, FinishBatch starts equal to Batch, isComplete starts true, and the
            // order waits for a formula download. Returns false for no table, no groups or any
            // exception, which is logged.
            bool IsOK = false;
            try
            {
                CurrentWorkOrder.Dispose();
                DataSet ds = b_WorkOrder.GetWorkOrder(0);
                if (ds != null && ds.Tables.Count > 0)
                {
                    List<FormulaDetailModel> listFormulas = chFormulaDetailModel.ConvertToList(ds.Tables[0]);
                    //根据领用单号、领用单行号、BUCode和批次号分组
                    var gridgroup = listFormulas.GroupBy(w => new { w.WorkOrderNo, w.ProductNo, w.FormulaNo, w.Batch, w.IsJump, w.DenseRank, w.CurrentBatch, w.BU_Code }).ToList();
                    if (gridgroup.Count > 0)
                    {
                        CurrentWorkOrder.BU_Code = gridgroup.FirstOrDefault().Key.BU_Code;
                        CurrentWorkOrder.CurrentBatch = gridgroup.FirstOrDefault().Key.CurrentBatch;
                        CurrentWorkOrder.Batch = gridgroup.FirstOrDefault().Key.Batch;
                        CurrentWorkOrder.FinishBatch = gridgroup.FirstOrDefault().Key.Batch;
                        CurrentWorkOrder.isComplete = true;
                        CurrentWorkOrder.ProductNo = gridgroup.FirstOrDefault().Key.ProductNo;
                        CurrentWorkOrder.StartBatch = gridgroup.FirstOrDefault().Key.CurrentBatch;
                        CurrentWorkOrder.WorkOrderNo = gridgroup.FirstOrDefault().Key.WorkOrderNo;
                        CurrentWorkOrder.FormulaNo = gridgroup.FirstOrDefault().Key.FormulaNo;
                        CurrentWorkOrder.IsJump = gridgroup.FirstOrDefault().Key.IsJump;//0 不跳配方 1 跳配方
                        CurrentWorkOrder.WorkOrderMeasuring = SystemEnum.WorkOrderMeasuring.WaitDownLoadFormula;
                        CurrentWorkOrder.listBucketFormulas = new List<FormulaDetailModel>();

                        // Builds exactly one formula row per conduit, in conduit order. A conduit
                        // with no matching query row keeps only its conduit identifiers, with
                        // default values everywhere else. Later code can therefore rely on
                        // listBucketFormulas having one entry per conduit.
                        foreach (var conduitModel in listConduitModels)
                        {
                            FormulaDetailModel fdm = new FormulaDetailModel();
                            fdm.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                            fdm.FormulaNo = CurrentWorkOrder.FormulaNo;
                            fdm.ProductNo = CurrentWorkOrder.ProductNo;
                            fdm.ConduitNo = conduitModel.ConduitNo;
                            fdm.ConduitSerialNo = conduitModel.ConduitSerialNo;
                            fdm.LineNO = conduitModel.LineNO;
                            fdm.ScaleConduitNo = conduitModel.ScaleConduitNo;
                            fdm.ScaleConduitSerialNo = conduitModel.ScaleConduitSerialNo;
                            // Matches on ConduitNo, for example "NO.03". The break makes the first
                            // matching row win when several rows share a conduit.
                            foreach (var list in gridgroup.FirstOrDefault().ToList())
                            {
                                if (conduitModel.ConduitNo == list.ConduitNo)
                                {
                                    fdm.ActualValue = list.ActualValue;
                                    fdm.Batch = list.Batch;
                                    fdm.BU_Code = list.BU_Code;
                                    fdm.BucketNo = list.BucketNo;
                                    fdm.CurrentBatch = list.CurrentBatch;
                                    fdm.DenseRank = list.DenseRank;
                                    fdm.IsJump = list.IsJump;
                                    fdm.LineNo = list.LineNo;
                                    fdm.MaterialNo = list.MaterialNo;
                                    fdm.MaterialName = list.MaterialName;
                                    fdm.StartBatch = list.StartBatch;
                                    fdm.SetValue = list.SetValue;
                                    fdm.Speed1 = list.Speed1;
                                    // The Speed2, Speed3, Drop and Inch values in the data are
                                    // offsets below the set value. They are stored here as
                                    // absolute switch points clamped at zero. Example: SetValue
                                    // 500 and Speed2 50 give 450, while an offset of 600 gives 0.
                                    // UpperLimit adds the tolerance, so a tolerance of 5 gives
                                    // 505. Speed1 is copied as is.
                                    fdm.Speed2 = list.SetValue - list.Speed2 > 0 ? list.SetValue - list.Speed2 : 0;
                                    fdm.Speed3 = list.SetValue - list.Speed3 > 0 ? list.SetValue - list.Speed3 : 0;
                                    fdm.Drop = list.SetValue - list.Drop > 0 ? list.SetValue - list.Drop : 0;
                                    fdm.Inch = list.SetValue - list.Inch > 0 ? list.SetValue - list.Inch : 0;
                                    fdm.Tolerance = list.Tolerance;
                                    fdm.UpperLimit = list.SetValue + list.Tolerance;
                                    break;
                                }
                            }
                            CurrentWorkOrder.listBucketFormulas.Add(fdm);
                        }
                        // Hands the first group's unexpanded rows to MSGetOutBucketFormulas before
                        // reporting success. If it throws, the method returns false even though
                        // CurrentWorkOrder has been filled.
                        MSGetOutBucketFormulas(gridgroup.FirstOrDefault().ToList());
                        IsOK = true;
                    }
                    else
                    {
                        IsOK = false;
                    }

                }
                else
                {
                    IsOK = false;
                }
                return IsOK;
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
                return false;
            }
        }

        //获取修改工单参数
        private bool UpdateFormulaDetail(string WorkOrderNo)
        {
            // Reloads the offsets and tolerance for the current order's formula rows and leaves
            // SetValue untouched. It returns false when the number does not match
            // CurrentWorkOrder, even if the query returned data. Every data row whose ChannelNo
            // equals a row's ConduitNo is applied, so the last matching row wins. A parse failure
            // stops the loop, and rows already updated keep their new values.
            bool IsOK = false;
            try
            {
                DataSet ds = b_WorkOrder.GetWorkOrderUpdateParameter(WorkOrderNo);
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (CurrentWorkOrder != null && CurrentWorkOrder.WorkOrderNo == WorkOrderNo)
                    {
                        foreach (var item in CurrentWorkOrder.listBucketFormulas)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                if (item.ConduitNo == dr["ChannelNo"].ToString())
                                {
                                    // Same clamp as in GetWorkOrder. SetValue 200 with a Drop of
                                    // "2.5" gives 197.5, and an offset larger than SetValue gives
                                    // 0. decimal.Parse follows the current culture's number
                                    // format.
                                    item.Speed2 = item.SetValue - decimal.Parse(dr["Speed2"].ToString()) > 0 ? item.SetValue - decimal.Parse(dr["Speed2"].ToString()) : 0;
                                    item.Speed3 = item.SetValue - decimal.Parse(dr["Speed3"].ToString()) > 0 ? item.SetValue - decimal.Parse(dr["Speed3"].ToString()) : 0;
                                    item.Drop = item.SetValue - decimal.Parse(dr["Drop"].ToString()) > 0 ? item.SetValue - decimal.Parse(dr["Drop"].ToString()) : 0;
                                    item.Inch = item.SetValue - decimal.Parse(dr["Inch"].ToString()) > 0 ? item.SetValue - decimal.Parse(dr["Inch"].ToString()) : 0;
                                    item.Tolerance = decimal.Parse(dr["Tolerance"].ToString());
                                    item.UpperLimit = item.SetValue + decimal.Parse(dr["Tolerance"].ToString());
                                }
                            }
                        }
                        IsOK = true;
                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
                IsOK = false;
            }
            return IsOK;
        }
        #endregion

        #region 往数据库保存工单参数
        //往数据库保存称量数据
        protected void AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch StartQueueWorkBatch)
        {
            try
            {
                // When MSAutoScaleBatchComplete returns true, nothing is saved, no state is
                // written and nothing is printed.
                if (MSAutoScaleBatchComplete(workOrderCompletionBarcodeModel, StartQueueWorkBatch))
                    return;
                using (BackgroundWorker bg = new BackgroundWorker())
                {
                    // The insert runs on a worker thread. Failures are logged inside DoWork, so
                    // the completion handler below runs whether the insert returned false or
                    // threw.
                    bg.DoWork += (send, args) =>
                    {
                        try
                        {
                            bool IsOk = b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel);
                        }
                        catch (Exception ee)
                        {
                            Log.GetIns().WriteErrorLog(ee, LogType.DATASAVE);
                        }
                    };

                    bg.RunWorkerCompleted += (send, args) =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("称量数据保存成功");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.INFO);
                            if (StartQueueWorkBatch != null)
                            {
                                // State is written only when the batch reached its finish count.
                                // isComplete gives 3. Otherwise FinishBatch at or above Batch
                                // gives 3, and anything lower gives 1. Example: Batch 10,
                                // FinishBatch 6 after UpdateWorkOrderBatch lowered it,
                                // CurrentBatch 6, isComplete false gives state 1.
                                if (StartQueueWorkBatch.FinishBatch <= StartQueueWorkBatch.CurrentBatch)
                                {
                                    UpdateWorkOrderState(StartQueueWorkBatch.WorkOrderNo, StartQueueWorkBatch.isComplete ? 3 : (StartQueueWorkBatch.FinishBatch >= StartQueueWorkBatch.Batch ? 3 : 1));
                                }
                            }
                            // Labels are not printed in MANUAL. PrintBarcode checks
                            // systemSetting.PrintBarcode again itself.
                            if (MState != SystemEnum.RunningState.MANUAL)
                            {
                                if (systemSetting.PrintBarcode)
                                {
                                    arrLog = new ArrayList();
                                    arrLog.Add("开始打印条码");
                                    Log.GetIns().WriteReadmeLog(arrLog, LogType.INFO);
                                    PrintBarcode(workOrderCompletionBarcodeModel);
                                }
                            }

                        }
                        catch (Exception ee)
                        {
                            Log.GetIns().WriteErrorLog(ee, LogType.DATASAVE);
                        }
                        bg.Dispose();
                    };
                    bg.RunWorkerAsync();
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //实时检测往数据库保存称量数据
        protected void AddRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                // Saves the reading on a worker thread and then refreshes stock with isInitLoad
                // false, so the PC alarm is written only if the low-stock result changed.
                BackgroundWorker bg = new BackgroundWorker();
                bg.DoWork += (send, args) =>
                {
                    try
                    {
                        b_WeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel);
                    }
                    catch (Exception ee)
                    {
                        Log.GetIns().WriteErrorLog(ee, LogType.DATASAVE);
                    }
                };

                bg.RunWorkerCompleted += (send, args) =>
                {
                    ON_CM_GetMaterialStock(false);
                    bg.Dispose();
                };
                bg.RunWorkerAsync();
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
        #endregion

        #region 工单状态
        //写工单状态
        protected void UpdateWorkOrderState(string strWorkOrderNo, int OrderState)
        {
            // Fire-and-forget write of an order state. This class uses 2 when an order is first
            // queued, 1 or 3 after a finishing batch, and 1 with an empty order number on restart.
            // WorkOrderStateChange is raised after DoWork, including when the write threw.
            try
            {
                BackgroundWorker bg = new BackgroundWorker();
                bg.DoWork += (send, args) =>
                {
                    try
                    {
                        b_WorkOrder.UpdateWorkOrderState(strWorkOrderNo, OrderState);
                    }
                    catch (Exception ee)
                    {
                        Log.GetIns().WriteErrorLog(ee, LogType.DATASAVE);
                    }
                };
                bg.RunWorkerCompleted += (send, args) =>
                {
                    if (WorkOrderStateChange != null)
                    {
                        WorkOrderStateChange(null);
                    }
                };
                bg.RunWorkerAsync();
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
        #endregion
        #endregion

        #region 物料料桶
        #region 获取物料料桶
        //获取物料料桶
        public void ON_CM_GetMaterialStock(bool isInitLoad)
        {
            try
            {
                // Runs the whole refresh on a worker thread. The notify properties and
                // ON_VO_PCAlarmWrite are therefore set or called off the UI thread, and only
                // MaterialStockChange is raised back on the starting thread.
                using (BackgroundWorker bg = new BackgroundWorker())
                {
                    bg.DoWork += (send, args) =>
                    {
                        try
                        {
                            DataSet ds = bmb.GetBucketsQty();
                            Type tp = bucketRealValueNotify.GetType();
                            PropertyInfo[] ps = tp.GetProperties();
                            bool IsBucketLowAlarm = false;
                            if (ps != null && ps.Count() > 0)
                            {

                                PropertyInfo p = null;
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    p = null;
                                    // Turns the table's bucket number into a property name by
                                    // replacing dots with underscores: "NO.07" becomes
                                    // BucketRealTimeValueNotify_NO_07, the same name the NO_{0:00}
                                    // formats elsewhere produce. Rows with no matching property
                                    // are skipped.
                                    p = ps.FirstOrDefault(x => x.Name == "BucketRealTimeValueNotify_" + row["BucketNo"].ToString().Replace('.', '_'));
                                    if (p != null)
                                    {
                                        object s = p.GetValue(bucketRealValueNotify, null);
                                        BucketRealTimeValueNotify brn = (BucketRealTimeValueNotify)s;
                                        // Shown as a whole number with group separators, for
                                        // example 1234.6 as "1,235" under an English culture.
                                        brn.BucketNoStock = string.Format("{0:N0}", double.Parse(row["Qty"].ToString()));
                                        // Low when the configured gauge value is strictly greater
                                        // than the quantity. A gauge of 50 flags 49.9 but not 50.
                                        brn.LowLevel = systemSetting.BucketLowGaugeValue > double.Parse(row["Qty"].ToString()) ? true : false;
                                        // ORs the low flags of all matched buckets, so one low
                                        // bucket is enough to raise the PC alarm.
                                        IsBucketLowAlarm = IsBucketLowAlarm ? true : (systemSetting.BucketLowGaugeValue > double.Parse(row["Qty"].ToString()) ? true : false);
                                    }
                                }
                            }
                            // On initial load the alarm is always written. Later refreshes write
                            // it only when the result differs from Alarm.PCAlarm, which
                            // ON_CM_AlarmRealTime updates from key 1502.
                            if (isInitLoad)
                            {
                                ON_VO_PCAlarmWrite(IsBucketLowAlarm);
                            }
                            else
                            {
                                if (Alarm.PCAlarm != IsBucketLowAlarm)
                                {
                                    ON_VO_PCAlarmWrite(IsBucketLowAlarm);
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            Log.GetIns().WriteErrorLog(ee, LogType.DATASAVE);
                        }
                    };
                    bg.RunWorkerCompleted += (send, args) =>
                    {
                        if (MaterialStockChange != null)
                        {
                            MaterialStockChange(null);
                        }

                        bg.Dispose();
                    };
                    bg.RunWorkerAsync();
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
        #endregion
        #endregion

        #region 秤误差
        //秤误差数据写入
        protected void SaveScaleCheckData(ScaleCheckModel scm, bool IsUpdateEndTime)
        {
            try
            {
                // Writes scale-check data on a worker thread, always passing false as the third
                // argument. Failures are only logged, and the caller is not told.
                BackgroundWorker bg = new BackgroundWorker();
                bg.DoWork += (send, args) =>
                {
                    try
                    {
                        b_WeighingRecord.SaveScaleCheckDataToDB(scm, IsUpdateEndTime, false);
                    }
                    catch (Exception ee)
                    {
                        Log.GetIns().WriteErrorLog(ee, LogType.DATASAVE);
                    }
                };
                bg.RunWorkerCompleted += (send, args) =>
                {
                    bg.Dispose();
                };
                bg.RunWorkerAsync();
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
        #endregion

        #region 扫码成功
        /// <summary>
        /// 扫码成功后写信号时间倒计时完成
        /// </summary>
        protected virtual void ON_CM_ScanWriteComplete()
        {
            try
            {
                // Restarts both scanner countdowns after the scan signal has been written. Without
                // a scanner (FoolProofing off) nothing happens.
                if (BarcodeScanning != null)
                {
                    BarcodeScanning.ScanBarcodeOKCountdown();
                    BarcodeScanning.BucketNOTimerCountdown();
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
        #endregion
        #endregion

        #region 虚方法
        #region 写值

        /// <summary>
        /// Called with the ORed low-stock result from ON_CM_GetMaterialStock's worker thread, not
        /// the UI thread.
        /// </summary>
        protected virtual void ON_VO_PCAlarmWrite(bool value)
        {

        }

        /// <summary>
        /// 设置手动、自动模式
        /// </summary>
        protected virtual void ON_VO_AutoManualMode(bool value)
        {
        }

        /// <summary>
        /// Called by btnStart_Click right after the state becomes Ready.
        /// </summary>
        protected virtual void ON_VO_SystemRun()
        {
        }

        /// <summary>
        /// Receives true when the button is clicked while RUNNING and false while Pause. Any
        /// visible state change comes later through MachineParametersNotify_AttributeChange.
        /// </summary>
        protected virtual void ON_VO_SystemPause(bool value)
        {

        }

        /// <summary>
        /// Called when the button is clicked in MANUAL.
        /// </summary>
        protected virtual void ON_VO_ClickManual()
        {
        }

        //备料成功
        protected virtual void ON_VO_MeasuringFlagChange(bool MeasuringFlag, int BucketNo, object obj)
        {
        }

        //获取工厂设置参数组
        protected virtual List<SystemSettingGroup> ON_VO_GetFactorySettingGroups()
        {
            // The base version returns null, which is passed unchanged to FactoryConfigBase.
            return null;
        }

        //获取系统设置参数组
        protected virtual List<SystemSettingGroup> ON_VO_GetSystemSettingGroups()
        {
            // The base version returns null, which is passed unchanged to SystemConfigBase.
            return null;
        }

        //扫码成功
        protected virtual void ON_VO_ScanBarcodeComplete(int BucketNO, object obj)
        {

        }

        /// <summary>
        /// Receives the bucket-number timer result forwarded from the scanner's BucketNOTimerEnd
        /// event.
        /// </summary>
        protected virtual void ON_VO_BucketNOTimerEnd(Dictionary<string, int> dicValue)
        {

        }

        //业务扫码时间倒计时完成
        protected virtual void ON_VO_ScanBarcodeOKTimerEnd(Dictionary<string, int> dicValue)
        {
        }



        //系统系统复位时初始化加载
        protected virtual void ON_VO_InitLoadSystemReset(int MachineNo)
        {
            // MachineNo is not used here. The base version simply runs the general reset hook.
            ON_VO_SystemReset();
        }

        public virtual void ON_VO_SystemReset()
        {
        }


        /// <summary>
        /// Reached from ON_CM_SystemResetComplete after a completed reset.
        /// </summary>
        protected virtual void ON_VO_SystemRestart()
        {

        }

        /// <summary>
        /// 旗标关闭状态
        /// </summary>
        protected virtual void ON_VO_MeasuringFlagStateOFF(int LineNO, Dictionary<int, double> dicValues)
        {
        }

        /// <summary>
        /// Counterpart to ON_VO_MeasuringFlagStateOFF; no action in the base version.
        /// </summary>
        protected virtual void ON_VO_MeasuringFlagStateON(int LineNO, int BucketNo)
        {

        }

        /// <summary>
        /// Reached from the factory dialog's boolean save.
        /// </summary>
        protected virtual void ON_VO_SaveBoolenValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {

        }
        /// <summary>
        /// Reached from the system dialog's double save.
        /// </summary>
        protected virtual void ON_VO_SaveDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {

        }
        #endregion
        #endregion

        #region 读值

        //报警
        protected virtual void ON_VO_AlarmRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            // Maps numbered alarm keys onto Alarm's numbered children. 1–24 set MeteringTimeout on
            // BucketAlarm_NO_{key}, and 101–124 set MeteringOverproof on bucket key−100. For scale
            // key−200, −300, −400 and −500, 201–212 set WeightCheckingOverproof, 301–312
            // MotorOverload, 401–412 Abnormal and 501–512 StableTimeOut. Other keys and LineNO are
            // ignored.
            try
            {
                Type tp = Alarm.GetType();
                foreach (var key in dicValue.Keys)
                {
                    switch (key)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            {
                                // Key 7 looks up BucketAlarm_NO_07. A missing property or a null
                                // child value is skipped without error.
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", key));
                                if (p != null)
                                {
                                    object s = p.GetValue(Alarm, null);
                                    if (s != null)
                                    {
                                        BucketAlarm scale = (BucketAlarm)s;
                                        scale.MeteringTimeout = dicValue[key];
                                    }
                                }
                            }
                            break;
                        case 101:
                        case 102:
                        case 103:
                        case 104:
                        case 105:
                        case 106:
                        case 107:
                        case 108:
                        case 109:
                        case 110:
                        case 111:
                        case 112:
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                        case 117:
                        case 118:
                        case 119:
                        case 120:
                        case 121:
                        case 122:
                        case 123:
                        case 124:
                            {
                                // Subtracting 100 makes key 112 address the same bucket as key 12:
                                // BucketAlarm_NO_12.
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", key - 100));
                                if (p != null)
                                {
                                    object s = p.GetValue(Alarm, null);
                                    if (s != null)
                                    {
                                        BucketAlarm scale = (BucketAlarm)s;
                                        scale.MeteringOverproof = dicValue[key];
                                    }
                                }
                            }
                            break;
                        case 201:
                        case 202:
                        case 203:
                        case 204:
                        case 205:
                        case 206:
                        case 207:
                        case 208:
                        case 209:
                        case 210:
                        case 211:
                        case 212:
                            {
                                // Key 203 addresses ScaleAlarm_NO_03.
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", key - 200));
                                if (p != null)
                                {
                                    object s = p.GetValue(Alarm, null);
                                    if (s != null)
                                    {
                                        ScaleAlarm scale = (ScaleAlarm)s;
                                        scale.WeightCheckingOverproof = dicValue[key];
                                    }
                                }
                            }
                            break;
                        case 301:
                        case 302:
                        case 303:
                        case 304:
                        case 305:
                        case 306:
                        case 307:
                        case 308:
                        case 309:
                        case 310:
                        case 311:
                        case 312:
                            {
                                // Key 305 addresses ScaleAlarm_NO_05.
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", key - 300));
                                if (p != null)
                                {
                                    object s = p.GetValue(Alarm, null);
                                    if (s != null)
                                    {
                                        ScaleAlarm scale = (ScaleAlarm)s;
                                        scale.MotorOverload = dicValue[key];
                                    }
                                }
                            }
                            break;
                        case 401:
                        case 402:
                        case 403:
                        case 404:
                        case 405:
                        case 406:
                        case 407:
                        case 408:
                        case 409:
                        case 410:
                        case 411:
                        case 412:
                            {
                                // Key 410 addresses ScaleAlarm_NO_10.
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", key - 400));
                                if (p != null)
                                {
                                    object s = p.GetValue(Alarm, null);
                                    if (s != null)
                                    {
                                        ScaleAlarm scale = (ScaleAlarm)s;
                                        scale.Abnormal = dicValue[key];
                                    }
                                }
                            }
                            break;
                        case 501:
                        case 502:
                        case 503:
                        case 504:
                        case 505:
                        case 506:
                        case 507:
                        case 508:
                        case 509:
                        case 510:
                        case 511:
                        case 512:
                            {
                                // Key 512 addresses ScaleAlarm_NO_12.
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", key - 500));
                                if (p != null)
                                {
                                    object s = p.GetValue(Alarm, null);
                                    if (s != null)
                                    {
                                        ScaleAlarm scale = (ScaleAlarm)s;
                                        scale.StableTimeOut = dicValue[key];
                                    }
                                }
                            }
                            break;

                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //计量实时显示
        protected virtual void ON_VO_MeasurementRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            try
            {
                // Keys 101–124 set MeasuringFlag on the bucket numbered key−100, and keys 1–24 set
                // BucketType on the bucket numbered key. Example: 103 sets MeasuringFlag on
                // BucketRealTimeValueNotify_NO_03. Unlike the alarm mapping, a null child value is
                // not checked: it throws, and the remaining keys are skipped.
                Type tp = bucketRealValueNotify.GetType();
                foreach (var key in dicValue.Keys)
                {
                    switch (key)
                    {
                        case 101:
                        case 102:
                        case 103:
                        case 104:
                        case 105:
                        case 106:
                        case 107:
                        case 108:
                        case 109:
                        case 110:
                        case 111:
                        case 112:
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                        case 117:
                        case 118:
                        case 119:
                        case 120:
                        case 121:
                        case 122:
                        case 123:
                        case 124:
                            {
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", key - 100));
                                if (p != null)
                                {
                                    object s = p.GetValue(bucketRealValueNotify, null);
                                    BucketRealTimeValueNotify brn = (BucketRealTimeValueNotify)s;
                                    brn.MeasuringFlag = dicValue[key];
                                }
                            }
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            {
                                PropertyInfo p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", key));
                                if (p != null)
                                {
                                    object s = p.GetValue(bucketRealValueNotify, null);
                                    BucketRealTimeValueNotify brn = (BucketRealTimeValueNotify)s;
                                    brn.BucketType = dicValue[key];
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //手动计量开关
        protected virtual void ON_VO_ManualMeasurementStart(bool Value)
        {

        }

        //停止称量
        protected virtual void ON_VO_StopWeighing(bool Value)
        {
        }

        //配方填写完成
        protected virtual void ON_VO_FormulaManualWriteComplete(bool Value)
        {

        }

        //送料点秤和称完成信号
        protected virtual void ON_VO_BucketWeighingValue(int LineNO, Dictionary<int, double> dicValue)
        {
            try
            {
                // Flags the first upload marker whose Title equals LineNO as text. LineNO 1
                // matches "1", the title ON_VO_GetScale2Weighing adds. dicValue is not read. With
                // several markers of the same title, only the first is flagged, whether or not it
                // was already complete.
                GetDataCompleteModel Scale1GetDataCompleteModel = listDataUpLoads.Where(t => t.Title == LineNO.ToString()).FirstOrDefault();
                if (Scale1GetDataCompleteModel != null)
                {
                    Scale1GetDataCompleteModel.isSetComplete = true;
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }


        //写下一次计量旗标
        protected virtual void ON_VO_WriteNextMeasuringFlag(SystemEnum.NextMeasuringEnum CurrentMeasuringFlag)
        {
        }

        //判断下一次备料情况
        protected virtual void ON_VO_JudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            // Decides what goes into the newest queue slot and which measuring flag to send next.
            // The choice depends on whether an order is current and on the previous
            // CurrentMeasuringFlag. Afterwards it refreshes the batch schedule and maps the flag
            // onto CurrentWorkOrder.WorkOrderMeasuring. It passes the flag to
            // ON_VO_WriteNextMeasuringFlag only as the last step, so an exception earlier on means
            // no flag is written.
            try
            {
                this.arrLog = new ArrayList();
                arrLog.Add("判断下一次计量旗标");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.NEXTMEASUREMENTFLAG, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                //3.1如果没有工单进
                if (CurrentWorkOrder == null || CurrentWorkOrder.WorkOrderNo == "")
                {
                    //根据前一批计量旗标判断是否进空桶
                    if (CurrentMeasuringFlag == SystemEnum.NextMeasuringEnum.IntoTheEmptyBarrels || CurrentMeasuringFlag == SystemEnum.NextMeasuringEnum.SameFormulaNotIntoBarrel)
                    {
                        // A new order is fetched only when ContinuousProduction is on. With it
                        // off, this path behaves as if no order exists.
                        bool IsGetWorkOrder = false;
                        if (systemSetting.ContinuousProduction)
                        {
                            IsGetWorkOrder = GetWorkOrder();
                        }
                        if (IsGetWorkOrder)
                        {
                            //是否跳配方
                            if (CurrentWorkOrder.IsJump)
                            {
                                // For a jump order already present in any queue slot, the fetched
                                // order is discarded. The slot stays blank, and
                                // SameFormulaNotIntoBarrel is sent. Otherwise the order is queued
                                // as a first run, which writes state 2.
                                if (QueueWorkBatchs.Where(won => won.WorkOrderNo == CurrentWorkOrder.WorkOrderNo).Count() > 0)
                                {
                                    //跳配方不更新队列，更新为空桶，跳到下一配方
                                    CurrentWorkOrder.Dispose();
                                    CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.SameFormulaNotIntoBarrel;
                                    QueueChange("", 0);
                                }
                                else
                                {
                                    UpdateEndQueue(queueWorkBatch, true);
                                    CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.DifferentFormulaIntoBarrel;
                                }
                            }
                            else
                            {
                                UpdateEndQueue(queueWorkBatch, true);
                                CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                        }
                        else
                        {
                            // A slot blanked by RemoveStartAddEnd is neither weighing nor an empty
                            // barrel. When every slot is like that, the run is over: the state
                            // goes to IDLE and MeasurementEnd is sent. If any slot still holds
                            // work or an empty barrel, one more empty slot goes through.
                            if (QueueWorkBatchs.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                            {
                                //如果队列里面没有工单了设置状态为空闲
                                MState = SystemEnum.RunningState.IDLE;
                                CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.MeasurementEnd;
                                QueueChange("", 0);
                            }
                            else
                            {
                                //秤前待一批空桶
                                CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.SameFormulaNotIntoBarrel;
                                QueueChange("", 0);
                            }
                        }
                    }
                    //3.1.2如果前一批计量 秤前进入空桶
                    else
                    {
                        // Any other previous flag (DifferentFormulaIntoBarrel,
                        // SameFormulaIntoBarrel, MeasuringDefault, MeasurementEnd) calls for empty
                        // barrels without fetching. A later call then sees IntoTheEmptyBarrels and
                        // may fetch an order.
                        CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.IntoTheEmptyBarrels;
                        QueueChange("", 0);
                    }
                }

                //3.2如果有工单进        
                else
                {
                    //3.2.1更改批次号叫料
                    if (CurrentWorkOrder.CurrentBatch < CurrentWorkOrder.FinishBatch)
                    {
                        // Issues the next batch number. Example: CurrentBatch 3 with FinishBatch 5
                        // puts batch 4 into the slot. When CurrentBatch already equals FinishBatch
                        // (5 of 5), the else branch below is taken instead.
                        CurrentWorkOrder.CurrentBatch++;
                        // Parameter changes flagged by UpdateWorkOrderParameter take effect here,
                        // at a batch boundary. If reloading fails, an empty barrel is called and
                        // CurrentBatch is rolled back so the same batch is issued later.
                        if (CurrentWorkOrder.isUpdateFormula)
                        {
                            bool IsUpdateWorkOder = UpdateFormulaDetail(CurrentWorkOrder.WorkOrderNo);
                            if (IsUpdateWorkOder)
                            {
                                // The reload flag is cleared only after a successful reload, so a
                                // failed reload is retried at the next batch boundary.
                                CurrentWorkOrder.isUpdateFormula = false;
                                UpdateEndQueue(queueWorkBatch, false);
                                CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                            else
                            {
                                CurrentWorkOrder.CurrentBatch--;
                                CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.IntoTheEmptyBarrels;
                                QueueChange("", 0);
                            }
                        }
                        else if (CurrentWorkOrder.IsFailureBarrel)
                        {
                            // IsFailureBarrel comes from Alarm_FirstScaleBatchCannelEvent. The
                            // cancelled batch number is re-issued in both branches. The only
                            // difference is that a DifferentFormulaIntoBarrel flag is kept as it
                            // was, while anything else becomes SameFormulaIntoBarrel.
                            if (CurrentMeasuringFlag == SystemEnum.NextMeasuringEnum.DifferentFormulaIntoBarrel)
                            {
                                //3.2.2更改工单号叫料
                                UpdateEndQueue(queueWorkBatch, false);
                                CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                            else
                            {
                                //3.2.3同一批备料
                                UpdateEndQueue(queueWorkBatch, false);
                                CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.SameFormulaIntoBarrel;
                            }
                        }
                        else
                        {
                            //3.2.3同一批备料
                            UpdateEndQueue(queueWorkBatch, false);
                            CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.SameFormulaIntoBarrel;
                        }
                        // Cleared on every path through the increment branch, including the
                        // failed-reload rollback, so a cancelled batch influences only one
                        // judgement.
                        CurrentWorkOrder.IsFailureBarrel = false;
                    }
                    //3.2.2叫空桶
                    else
                    {
                        // The order has run out of batches. The slot becomes an empty barrel, the
                        // order is released, and listeners get an empty order with batch 0.
                        CurrentMeasuringFlag = SystemEnum.NextMeasuringEnum.IntoTheEmptyBarrels;
                        queueWorkBatch.isEmptyBarrel = true;
                        CurrentWorkOrder.Dispose();
                        QueueChange("", 0);
                    }
                }

                //刷新工单批次进度
                ON_VO_RefreshWorkOrderBatchSchedule();

                //3.3下一次计量旗标
                this.arrLog = new ArrayList();
                this.arrLog.Add(string.Format("判断下一次计量旗标:{0}", TypeHelper.GetIns().GetDescription(CurrentMeasuringFlag)));
                Log.GetIns().WriteReadmeLog(this.arrLog, LogType.NEXTMEASUREMENTFLAG, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                // Same-formula, empty-barrel and skip flags keep the order in Measuring, a new
                // order waits for its formula download, and default or end flags mark it idle.
                switch (CurrentMeasuringFlag)
                {
                    case SystemEnum.NextMeasuringEnum.SameFormulaIntoBarrel:
                    case SystemEnum.NextMeasuringEnum.IntoTheEmptyBarrels:
                    case SystemEnum.NextMeasuringEnum.SameFormulaNotIntoBarrel:
                        CurrentWorkOrder.WorkOrderMeasuring = SystemEnum.WorkOrderMeasuring.Measuring;
                        break;
                    case SystemEnum.NextMeasuringEnum.DifferentFormulaIntoBarrel:
                        CurrentWorkOrder.WorkOrderMeasuring = SystemEnum.WorkOrderMeasuring.WaitDownLoadFormula;
                        break;
                    case SystemEnum.NextMeasuringEnum.MeasuringDefault:
                    case SystemEnum.NextMeasuringEnum.MeasurementEnd:
                        CurrentWorkOrder.WorkOrderMeasuring = SystemEnum.WorkOrderMeasuring.IDEL;
                        break;

                }

                arrLog = new ArrayList();
                arrLog.Add(string.Format("第一称位下一批次工单号{0},下一批次号{1}", queueWorkBatch.WorkOrderNo, queueWorkBatch.CurrentBatch));
                Log.GetIns().WriteReadmeLog(this.arrLog, LogType.NEXTMEASUREMENTFLAG, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                // The hook receives the flag last, after the queue slot, the order and the
                // schedule are already updated.
                ON_VO_WriteNextMeasuringFlag(CurrentMeasuringFlag);
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //移除队列第一个，添加最后一个
        private void RemoveStartAddEnd()
        {
            // Advances the queue one step. The oldest slot is dropped and a blank one is appended,
            // which keeps the count at ScaleNum, and the new blank slot is judged so it becomes
            // the newest batch. An empty queue makes Dequeue throw; the exception is logged and no
            // judgement runs.
            try
            {
                WorkBatch QueueWorkBatch = new WorkBatch();
                QueueWorkBatch = QueueWorkBatchs.Dequeue();
                WorkBatch AddQueueWorkBatch = new WorkBatch();
                AddQueueWorkBatch.isWeighing = false;
                QueueWorkBatchs.Enqueue(AddQueueWorkBatch);

                arrLog = new ArrayList();
                arrLog.Add("移除队列第一个，添加最后一个");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.INFO);
                ON_VO_JudgeNextMeasuringFlag(AddQueueWorkBatch);

            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
        //第二称位数据上传
        protected virtual void ON_VO_GetScale2Weighing()
        {
            try
            {
                // Appends a pending marker titled "1" for ON_VO_BucketWeighingValue to complete.
                listDataUpLoads.Add(new GetDataCompleteModel() { Title = "1", isSetComplete = false });
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }




        protected virtual void ON_VO_ScaleValueRealTime(int LineNO, Dictionary<int, double> dicValue)
        {
            try
            {
                // Each key is a scale number: key 3 writes MeasuringScaleRealValue_NO_03. The
                // double-to-decimal conversion throws OverflowException for NaN, infinity or
                // values beyond decimal's range, which aborts the remaining keys.
                Type tp = MeasuringRealValue.GetType();
                foreach (var key in dicValue.Keys)
                {
                    PropertyInfo p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("MeasuringScaleRealValue_NO_{0:00}", key));
                    if (p != null)
                    {
                        object s = p.GetValue(MeasuringRealValue, null);
                        MeasuringScaleRealValueNotify scale1 = (MeasuringScaleRealValueNotify)s;
                        scale1.ScaleRealValue = (decimal)(double)dicValue[key];
                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        /// <summary>
        /// This overload without LineNO has no effect in the base version. Bucket locks are handled
        /// by the overload below.
        /// </summary>
        protected virtual void ON_VO_HandshakeRealTime(Dictionary<int, bool> dicValue)
        {
        }


        //送料口禁止备料
        protected virtual void ON_VO_HandshakeRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            try
            {
                // Keys 1001–1024 set BucketNoLock on the bucket numbered key−1000: 1010 locks or
                // unlocks BucketRealTimeValueNotify_NO_10. Other keys are ignored.
                Type tp = bucketRealValueNotify.GetType();
                foreach (var key in dicValue.Keys)
                {
                    switch (key)
                    {
                        case 1001:
                        case 1002:
                        case 1003:
                        case 1004:
                        case 1005:
                        case 1006:
                        case 1007:
                        case 1008:
                        case 1009:
                        case 1010:
                        case 1011:
                        case 1012:
                        case 1013:
                        case 1014:
                        case 1015:
                        case 1016:
                        case 1017:
                        case 1018:
                        case 1019:
                        case 1020:
                        case 1021:
                        case 1022:
                        case 1023:
                        case 1024:
                            {

                                PropertyInfo p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", key - 1000));
                                if (p != null)
                                {
                                    object s = p.GetValue(bucketRealValueNotify, null);
                                    BucketRealTimeValueNotify brn = (BucketRealTimeValueNotify)s;
                                    brn.BucketNoLock = dicValue[key];
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }


        #region 工单队列
        /// <summary>
        /// 刷新工单队列批次条
        /// </summary>

        protected virtual void ON_VO_RefreshWorkOrderBatchSchedule()
        {
        }

        /// <summary>
        /// 获取物料料桶
        /// </summary>
        public void GetMaterialBucket()
        {
            try
            {
                // Loads material numbers for this machine on a worker thread and matches rows to
                // bucket properties with the same dot-to-underscore naming as
                // ON_CM_GetMaterialStock. The inner loop breaks at the first matching property.
                // MaterialStockChange is raised once the load finishes.
                BackgroundWorker bg = new BackgroundWorker();
                bg.DoWork += (send, args) =>
                {
                    try
                    {
                        DataSet ds = bmb.GetMaterialBuckets(systemSetting.MachineID);
                        Type tp = bucketRealValueNotify.GetType();
                        PropertyInfo[] ps = tp.GetProperties();
                        if (ps != null && ps.Count() > 0)
                        {

                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                foreach (PropertyInfo pp in ps)
                                {
                                    if (row["BucketNo"] != null)
                                    {
                                        if ("BucketRealTimeValueNotify_" + row["BucketNo"].ToString().Replace('.', '_') == pp.Name)
                                        {
                                            object s = pp.GetValue(bucketRealValueNotify, null);
                                            BucketRealTimeValueNotify brn = (BucketRealTimeValueNotify)s;
                                            brn.MaterialNo = row["PartNo"] == null ? "" : row["PartNo"].ToString();
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ee)
                    {
                        Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
                    }
                };
                bg.RunWorkerCompleted += (send, args) =>
                {
                    if (MaterialStockChange != null)
                    {
                        MaterialStockChange(null);
                    }
                };
                bg.RunWorkerAsync();
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        private void ShowLockBucket()
        {
            try
            {
                // Sets showBucketLock on every public property of bucketRealValueNotify, visible
                // only when FoolProofing is on. The cast requires every public property of that
                // class to be a BucketRealTimeValueNotify; a property of any other type throws and
                // stops the loop partway.
                Type tp = bucketRealValueNotify.GetType();
                PropertyInfo[] ps = tp.GetProperties();
                if (ps != null && ps.Count() > 0)
                {
                    foreach (PropertyInfo p in ps)
                    {
                        object s = p.GetValue(bucketRealValueNotify, null);
                        BucketRealTimeValueNotify brn = (BucketRealTimeValueNotify)s;
                        brn.showBucketLock = systemSetting.FoolProofing ? Visibility.Visible : Visibility.Hidden;
                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        #region 报警
        /// <summary>
        /// Builds the alarm record on a worker thread. AlarmCode is the enum's numeric value as
        /// text, and AlarmMsg is AlarmNo. When obj is a WorkBatch, its order number and current
        /// batch are attached. Any other non-null object fails the cast; that is logged, and the
        /// record is still saved with an empty order number and batch 0.
        /// </summary>
        private void AddAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                using (BackgroundWorker bg = new BackgroundWorker())
                {
                    bg.DoWork += (send, args) =>
                    {
                        try
                        {
                            AlarmModel alarm = new AlarmModel();
                            alarm.AlarmCode = ((int)AlarmType).ToString();
                            alarm.AlarmMsg = AlarmNo;
                            alarm.WorkOrderNo = "";
                            alarm.Batch = 0;
                            if (obj!=null)
                            {
                                try
                                {
                                    CustomScale.Business.CustomModel.WorkBatch qwb = (CustomScale.Business.CustomModel.WorkBatch)obj;
                                    alarm.WorkOrderNo = qwb.WorkOrderNo;
                                    alarm.Batch = qwb.CurrentBatch;
                                }
                                catch (Exception ee)
                                {
                                    Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
                                }
                            }
                            b_alarm.AddAlarm(alarm);
                        }
                        catch (Exception ee)
                        {
                            Log.GetIns().WriteErrorLog(ee, LogType.DATASAVE);
                        }
                    };
                    bg.RunWorkerCompleted += (send, args) =>
                    {

                        bg.Dispose();
                    };
                    bg.RunWorkerAsync();
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
        #endregion
        public virtual void InitScaleQueue()
        {
            try
            {
                // Rebuilds both collections from the settings. Example: ScaleNum 2 and
                // EachScaleBucketNum 12 give conduits NO.01 to NO.24 on LineNO 1, plus 2 blank
                // queue slots. Numbers from 100 upward format to three digits. A derived class may
                // override this because it is public virtual.
                this.listConduitModels.Clear();
                ConduitModel conduitModel;
                int ConduitModelSum = systemSetting.ScaleNum * systemSetting.EachScaleBucketNum;
                for (int i = 0; i < ConduitModelSum; i++)
                {
                    conduitModel = new ConduitModel();
                    // Conduit, bucket and scale-conduit numbers use the same "NO.nn" form that
                    // GetWorkOrder matches against ConduitNo and that ON_CM_GetMaterialStock turns
                    // into property names.
                    conduitModel.ConduitNo = "NO." + (i + 1).ToString("00");
                    conduitModel.BucketNo = "NO." + (i + 1).ToString("00");
                    conduitModel.ConduitSerialNo = i + 1;
                    conduitModel.LineNO = 1;
                    conduitModel.ScaleConduitNo = "NO." + (i + 1).ToString("00");
                    conduitModel.ScaleConduitSerialNo = i + 1;
                    listConduitModels.Add(conduitModel);
                }

                this.QueueWorkBatchs.Clear();
                WorkBatch queueWorkBatch;
                for (int i = 0; i < systemSetting.ScaleNum; i++)
                {
                    queueWorkBatch = new WorkBatch();
                    queueWorkBatch.isWeighing = false;
                    this.QueueWorkBatchs.Enqueue(queueWorkBatch);
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
        private void InitQueueDispose()
        {
            try
            {
                // Disposes each slot in place instead of clearing the queue, so the slot count
                // stays equal to ScaleNum. Refreshes the schedule afterwards.
                if (QueueWorkBatchs != null)
                {
                    for (int i = 0; i < QueueWorkBatchs.Count; i++)
                    {
                        QueueWorkBatchs.ElementAt(i).Dispose();
                    }
                    ON_VO_RefreshWorkOrderBatchSchedule();
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        /// <summary>
        /// 工单数据写到队列最后一个
        /// </summary>
        private bool UpdateEndQueue(WorkBatch queueWorkBatch, bool isFirstRun)
        {
            // Writes the current order into a queue slot and marks it weighing and not an empty
            // barrel. Each formula row is copied into a new object, so UpdateFormulaDetail's
            // in-place changes to CurrentWorkOrder do not reach batches already queued. A first
            // run also writes order state 2 and refreshes the schedule. Returns false only when
            // CurrentWorkOrder is null or an exception occurs; the callers in this class ignore
            // the result.
            bool IsOK = false;
            try
            {
                if (CurrentWorkOrder != null)
                {
                    queueWorkBatch.CurrentBatch = CurrentWorkOrder.CurrentBatch;
                    queueWorkBatch.Batch = CurrentWorkOrder.Batch;
                    queueWorkBatch.FinishBatch = CurrentWorkOrder.FinishBatch;
                    queueWorkBatch.ProductNo = CurrentWorkOrder.ProductNo;
                    queueWorkBatch.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                    queueWorkBatch.FormulaNo = CurrentWorkOrder.FormulaNo;
                    queueWorkBatch.isEmptyBarrel = false;
                    queueWorkBatch.isWeighing = true;
                    queueWorkBatch.isComplete = CurrentWorkOrder.isComplete;
                    queueWorkBatch.listBucketFormulas = new List<FormulaDetailModel>();
                    FormulaDetailModel fdm;
                    foreach (FormulaDetailModel item in CurrentWorkOrder.listBucketFormulas)
                    {
                        fdm = new FormulaDetailModel();
                        fdm.ActualValue = item.ActualValue;
                        fdm.Batch = item.Batch;
                        fdm.BU_Code = item.BU_Code;
                        fdm.MaterialNo = item.MaterialNo;
                        fdm.BucketNo = item.BucketNo;
                        fdm.ConduitNo = item.ConduitNo;
                        fdm.ConduitSerialNo = item.ConduitSerialNo;
                        fdm.CurrentBatch = item.CurrentBatch;
                        fdm.DenseRank = item.DenseRank;
                        fdm.IsJump = item.IsJump;
                        fdm.LineNo = item.LineNo;
                        fdm.LineNO = item.LineNO;
                        fdm.ScaleConduitNo = item.ScaleConduitNo;
                        fdm.ScaleConduitSerialNo = item.ScaleConduitSerialNo;
                        fdm.MaterialName = item.MaterialName;
                        fdm.StartBatch = item.StartBatch;
                        fdm.SetValue = item.SetValue;
                        fdm.Speed1 = item.Speed1;
                        fdm.Speed2 = item.Speed2;
                        fdm.Speed3 = item.Speed3;
                        fdm.Drop = item.Drop;
                        fdm.Inch = item.Inch;
                        fdm.Tolerance = item.Tolerance;
                        fdm.UpperLimit = item.UpperLimit;
                        queueWorkBatch.listBucketFormulas.Add(fdm);
                    }

                    IsOK = true;
                    if (isFirstRun)
                    {
                        //更新工单状态为备料中
                        UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, 2);
                        ON_VO_RefreshWorkOrderBatchSchedule();
                    }

                    // Listeners learn the new batch before MSBatchIntoLine runs. If
                    // MSBatchIntoLine throws, IsOK is already true and that value is returned.
                    QueueChange(CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch);
                    MSBatchIntoLine(queueWorkBatch);
                }
                return IsOK;
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
                return IsOK;
            }
        }

        private void QueueChange(string WorkOrderNo, int Batch)
        {
            // Centralises the WorkOrderBatchChange raise; an empty number with 0 means the newest
            // slot has no order.
            if (WorkOrderBatchChange != null)
            {
                WorkOrderBatchChange(WorkOrderNo, Batch);
            }
        }

        #endregion

        protected void RefreshMeasuringScaleRealValue(int ScaleNo)
        {
            try
            {
                Type tp = MeasuringRealValue.GetType();
                PropertyInfo p = null;
                // Finds scale ScaleNo's notify object (5 gives MeasuringScaleRealValue_NO_05) and
                // hands it to the refresh hook. An unknown number calls nothing.
                p = tp.GetProperties().FirstOrDefault(x => x.Name == string.Format("MeasuringScaleRealValue_NO_{0:00}", ScaleNo));
                if (p != null)
                {
                    object s = p.GetValue(MeasuringRealValue, null);
                    MeasuringScaleRealValueNotify scale1 = (MeasuringScaleRealValueNotify)s;
                    ONRefreshMeasuringScaleRealValue(ScaleNo, scale1);
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        #region 条码打印
        private void PrintBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {

                // Checks the print setting again, so callers other than AddWeighingRecord respect
                // it too.
                if (systemSetting.PrintBarcode == false)
                {
                    return;
                }
                if (this.printBarcode != null)
                {
                    if (this.printBarcode.printWords != null)
                    {
                        foreach (PrintWord printWord in this.printBarcode.printWords)
                        {
                            string wordText = printWord.Text;
                            // Each label word's Text doubles as a resource key. A found resource
                            // supplies the localised prefix, and otherwise the raw Text is used.
                            // Words with keys not listed below keep their previous Content.
                            string text = (Application.Current.TryFindResource(wordText) == null) ? wordText : Application.Current.TryFindResource(wordText).ToString();
                            string title = text;
                            switch (printWord.Key)
                            {
                                case "WorkCommand":
                                    printWord.Content = title + workOrderCompletionBarcodeModel.WorkOrderNo;
                                    break;
                                case "Batch":
                                    printWord.Content = title + workOrderCompletionBarcodeModel.Batch;
                                    break;
                                case "FormulaName":
                                    printWord.Content = title + workOrderCompletionBarcodeModel.ProductNo;
                                    break;
                                case "MaterialPackageWeight":
                                    // The weight is the sum of all WeighingValue entries times
                                    // 1000 with " g" appended: 0.25 and 0.5 print as 750 g. A null
                                    // record list prints 0 g.
                                    printWord.Content = title + ((workOrderCompletionBarcodeModel.listWeighingRecordModels == null) ? ((double)0.0) : (workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum((WeighingRecordModel av) => (double)av.WeighingValue) * 1000.0)) + " g";
                                    break;
                                case "MachineName":
                                    printWord.Content = title + systemSetting.MachineID;
                                    break;
                                case "WeighingTime":
                                    printWord.Content = title + DateTime.Now.ToString();
                                    break;
                                case "EffectiveTime":
                                    // The label's validity date is the print time plus seven days,
                                    // both in the local time zone.
                                    printWord.Content = title + DateTime.Now.AddDays(7.0).ToString();
                                    break;
                            }
                        }
                    }

                    if (printBarcode.printCodes != null)
                    {
                        // Every barcode element on the label gets the same batch barcode.
                        this.printBarcode.printCodes.ForEach(c =>
                        {
                            c.Code = workOrderCompletionBarcodeModel.Barcode;
                        });
                    }
                    this.printBarcode.TSCBarcodePrint();
                    if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                    {
                        // The error label is printed after the main label, and only when at least
                        // one record has a non-zero IsError.
                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(err => err.IsError != 0).Count() > 0)
                        {
                            PrintErrorBarcode(workOrderCompletionBarcodeModel);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        private void PrintErrorBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                if (systemSetting.PrintBarcode == false)
                {
                    return;
                }
                if (this.printErrorBarcode != null)
                {
                    if (this.printErrorBarcode.printWords != null)
                    {
                        // Every word is blanked first, so cells unused by this batch print empty.
                        // Headers here use Text directly, without the resource lookup PrintBarcode
                        // applies.
                        this.printErrorBarcode.printWords.ForEach(c => c.Content = "");
                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                        {
                            PrintWord printWord = this.printErrorBarcode.printWords.Where(name => name.Key == "WorkCommand").FirstOrDefault();
                            if (printWord != null)
                            {
                                string strTemp = printWord.Text;
                                printWord.Content = strTemp + workOrderCompletionBarcodeModel.WorkOrderNo;
                            }

                            printWord = this.printErrorBarcode.printWords.Where(name => name.Key == "Batch").FirstOrDefault();
                            if (printWord != null)
                            {
                                string strTemp = printWord.Text;
                                printWord.Content = strTemp + workOrderCompletionBarcodeModel.Batch;
                            }

                            printWord = this.printErrorBarcode.printWords.Where(name => name.Key == "RowError").FirstOrDefault();
                            if (printWord != null)
                            {
                                // Only the first record with PrintError 1 is shown, prefixed with
                                // AlarmStation and weighted in grams.
                                WeighingRecordModel wrm = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(pe => pe.PrintError == 1).FirstOrDefault();
                                if (wrm != null)
                                {
                                    printWord.Content = workOrderCompletionBarcodeModel.AlarmStation + (double)(wrm.WeighingValue * 1000) + " g";
                                }
                            }

                            int row = 1; int column = 1;
                            // Records with PrintError 2, ordered by ChannelNo_Sort, fill a grid of
                            // keys Row1_1 to Row5_4, four per row. The 5th record goes to Row2_1
                            // and the 6th to Row2_2. After 20 records, row becomes 6, and later
                            // records are not placed.
                            foreach (WeighingRecordModel wrm in workOrderCompletionBarcodeModel.listWeighingRecordModels.OrderBy(cns => cns.ChannelNo_Sort))
                            {
                                if (wrm.PrintError == 2)
                                {
                                    switch (row)
                                    {
                                        case 1:
                                        case 2:
                                        case 3:
                                        case 4:
                                        case 5:
                                            switch (column)
                                            {
                                                case 1:
                                                case 2:
                                                case 3:
                                                    printWord = this.printErrorBarcode.printWords.Where(name => name.Key == "Row" + row + "_" + column).FirstOrDefault();
                                                    if (printWord != null)
                                                    {
                                                        printWord.Content = "[" + wrm.ChannelNo_Sort + "]" + (double)(wrm.WeighingValue * 1000) + " g";
                                                    }

                                                    column = column + 1;
                                                    break;
                                                case 4:
                                                    printWord = this.printErrorBarcode.printWords.Where(name => name.Key == "Row" + row + "_" + column).FirstOrDefault();
                                                    if (printWord != null)
                                                    {
                                                        printWord.Content = "[" + wrm.ChannelNo_Sort + "]" + (double)(wrm.WeighingValue * 1000) + " g";
                                                    }

                                                    column = 1;
                                                    row = row + 1;
                                                    break;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    // Printed even when the record list is null; the label then carries only blank
                    // words.
                    this.printErrorBarcode.TSCBarcodePrint();
                }

            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
        #endregion

        #endregion


        #region 写入PLC系统
        //系统不是自动模式时，锁定料桶区域
        public void AutoManualMode()
        {
            try
            {
                // Only IDLE and MANUAL send a value; every other state leaves the mode untouched.
                if (MState == SystemEnum.RunningState.IDLE)
                {
                    ON_VO_AutoManualMode(false);
                }
                else if (MState == SystemEnum.RunningState.MANUAL)
                {
                    ON_VO_AutoManualMode(true);
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        #endregion



        //更改语言
        public void ChangeLanguage(string Language)
        {
            try
            {

                // Rereads the button title for runningState from the application's current
                // resources, so it shows whatever dictionary is loaded at call time; the Language
                // argument is not read. Unlike the MState setter, this also covers Error. Brushes
                // and the enabled state stay as they are.
                switch (runningState)
                {
                    case SystemEnum.RunningState.IDLE:
                        RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0510").ToString();
                        break;
                    case SystemEnum.RunningState.Ready:
                        RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0511").ToString();
                        break;
                    case SystemEnum.RunningState.RUNNING:
                        RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0512").ToString();
                        break;
                    case SystemEnum.RunningState.Pause:
                        RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0513").ToString();
                        break;
                    case SystemEnum.RunningState.MANUAL:
                        RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0515").ToString();
                        break;
                    case SystemEnum.RunningState.Error:
                        RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0514").ToString();
                        break;
                }
                if (Alarm != null)
                {
                    Alarm.AlarmChange();
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //完成度改变
        public virtual bool UpdateWorkOrderBatch(string strWorkOrderNO, int Batch, bool isComplete)
        {
            try
            {
                // Applies only to the current order. It changes FinishBatch and isComplete there
                // and on the newest queue slot when that slot holds the same order; older slots
                // keep their values. A lower FinishBatch ends the order earlier in
                // ON_VO_JudgeNextMeasuringFlag: FinishBatch 6 with CurrentBatch 6 sends an empty
                // barrel next. Exceptions return false without logging.
                if (CurrentWorkOrder != null)
                {
                    if (CurrentWorkOrder.WorkOrderNo == strWorkOrderNO)
                    {
                        CurrentWorkOrder.FinishBatch = Batch;
                        CurrentWorkOrder.isComplete = isComplete;
                        WorkBatch wb = QueueWorkBatchs.LastOrDefault();
                        if (wb != null)
                        {
                            if (wb.WorkOrderNo == strWorkOrderNO)
                            {
                                wb.FinishBatch = Batch;
                                wb.isComplete = isComplete;
                            }
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }
        }

        //修改工单参数
        public void UpdateWorkOrderParameter(string WorkOrderNo)
        {
            try
            {
                // Has no effect when no order is current or the number differs. Nothing is
                // reloaded here; the flag alone is set.
                if (CurrentWorkOrder.WorkOrderNo != "" && CurrentWorkOrder.WorkOrderNo == WorkOrderNo)
                {
                    CurrentWorkOrder.isUpdateFormula = true;
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        //断开服务器
        public void DisConnectServer()
        {
            try
            {
                // Disconnects only for the OPC communication type; other types need nothing here.
                if (systemSetting.CommType == CommTypeEnum.OPCComm) OPCSystemSetting.DisConnectServer();
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.ERROR);
            }
        }

        public void ManualQueryBarcode(string Data)
        {
            try
            {
                // Passes typed text to the scanner's receive handler with a null sender, exactly
                // as a scan would arrive. It does nothing when FoolProofing was off at
                // construction.
                if (BarcodeScanning != null)
                {
                    BarcodeScanning.netBarcode_DataReceived(null, Data);
                }
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }

        private void BarcodeScanning_BucketNOTimerEnd(Dictionary<string, int> dicValue)
        {
            // Forwards the scanner's bucket-number timer result to the overridable hook.
            ON_VO_BucketNOTimerEnd(dicValue);
        }

        private void BarcodeScanning_ScanBarcodeOKTimerEnd(Dictionary<string, int> dicValue)
        {
            // Forwards the scanner's scan-OK timer result to the overridable hook.
            ON_VO_ScanBarcodeOKTimerEnd(dicValue);
        }

        private void BarcodeScanning_AddBarcodeComplete(int BucketNO, object obj)
        {
            // A newly added barcode changes stock, so stock is refreshed as a non-initial load,
            // and the PC alarm is rewritten only if it changed.
            ON_CM_GetMaterialStock(false);
        }

        private void BarcodeScanning_ScanBarcodeComplete(int BucketNO, object obj)
        {
            try
            {
                // Wrapped in try so that an exception from an override is logged here and not
                // passed back into the scanner's event code.
                ON_VO_ScanBarcodeComplete(BucketNO, obj);
            }
            catch (Exception ee)
            {
                Log.GetIns().WriteErrorLog(ee, LogType.DATABASE);
            }
        }
    }
}
