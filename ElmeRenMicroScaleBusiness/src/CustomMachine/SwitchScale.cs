/*
 * Provides a WPF control base class for one weighing station. The constructor builds the live
 * machine, tank, batch and alarm notify objects, wires their events to virtual hooks, runs the
 * derived init hooks, and starts background loads of tank stock and tank parameters. GetWorkOrder
 * reads the next order from the database into CurrentWorkOrder, and the UpdateEndQueue overloads
 * copy that order into a queued WorkBatch, so each barrel keeps its own recipe lines. Records,
 * alarms, progress and order states are saved on BackgroundWorker instances, and several completed
 * handlers chain into more work: stock refresh, state updates, progress read-back and label
 * printing. Derived stations supply the machine-specific steps by overriding the empty virtual
 * hooks, and raise cross-station events through the do... helpers.
 */
using ElmeRen.MicroScale.Business.Common;
using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using ElmeRen.MicroScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.CustomScale;
using ElmeRen.MicroScale.Business.PropertyUI;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using ElmeRen.MicroScale.Business.SystemConfig;
using AutoScale.BarcodePrint;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using AutoScale.Model.ManualPC;
using AutoScale.Model.XML;
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using LogType = Common.Log.LogType;
using WorkOrderModel = ElmeRen.MicroScale.Business.CustomModel.WorkOrderModel;
using PrintBarcode = ElmeRen.MicroScale.Business.Common.SystemManage.PrintBarcode;
using AutoScale.Business.PropertyUI;
using FactoryConfigBase = Melvirix.MicroScale.Business.SystemConfig.FactoryConfigBase;
using SystemConfigBase = Melvirix.MicroScale.Business.SystemConfig.SystemConfigBase;
using MaterialMeteringStateEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum.MaterialMeteringStateEnum;
using AlarmNotify = Melvirix.MicroScale.Business.PropertyUI.DProperty.AlarmNotify;

namespace ElmeRen.MicroScale.Business.CustomMachine
{
    /// <summary>
    /// Base control for a weighing station. It holds the live tank, queue, alarm and machine notify
    /// objects, loads orders and recipes, and saves records and stock on background workers. The
    /// station-specific steps are left to the virtual ONS_/OnS_/ONO_ hooks.
    /// </summary>
    public class SwitchScale : Control
    {
        #region 公用事件
        /// <summary>
        /// Raised through doGetMSWeightParamsEvent, which passes no arguments and does nothing when
        /// no handler is attached.
        /// </summary>
        public delegate void GetMSWeightParamsArgs();
        public event GetMSWeightParamsArgs MSWeightParamsEvent;

        /// <summary>
        /// Raised through doMSResetEvent, which passes its object argument to the handlers
        /// unchanged.
        /// </summary>
        public delegate void MSResetEventArgs(object obj);
        public event MSResetEventArgs MSResetEvent;

        /// <summary>
        /// Raised through doMSWorkOrderBatchChangeEvent with no arguments. Handlers must read any
        /// order or batch data they need from the station.
        /// </summary>
        public delegate void MSWorkOrderBatchChangeEventArgs();
        public event MSWorkOrderBatchChangeEventArgs MSWorkOrderBatchChangeEvent;

        /// <summary>
        /// Raised through doWorkOrderBarcodePrintEvent, which passes the order number as its only
        /// argument.
        /// </summary>
        public delegate void WorkOrderBarcodePrintArgs(string WorkOrderNo);
        public event WorkOrderBarcodePrintArgs WorkOrderBarcodePrintEvent;
        #endregion

        #region 显示变量
        /// <summary>
        /// A public field rather than a property, so any holder of the control can overwrite the
        /// default name directly. No change notice is raised when that happens.
        /// </summary>
        public string MSStationName = "OnLineScale";
        /// <summary> 
        /// 称量站获取工单明细事件
        /// </summary> 
        public event Action<AutoScale.Model.ManualPC.WorkOrderModel> MSGetWorkOrderDetailEvent;
        /// <summary> 
        /// 启动在线称量PC事件
        /// </summary> 
        public event Action MSStartWeighingEvent;

        /// <summary>  
        /// 组只用于打印外加剂的工单条码
        /// </summary> 
        public List<WorkOrderCompletionBarcodeModel> listWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();

        /// <summary>  
        /// 组只用于称量站打印外加剂的工单条码
        /// </summary> 
        public List<WorkOrderCompletionBarcodeModel> listMSWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();

        /// <summary>  
        /// 队列方罐桶用于补料站称量
        /// </summary> 
        public Queue<WorkBatch> QueueMSWorkBatchs = new Queue<WorkBatch>();

        /// <summary>
        /// Being an ObservableCollection, a WPF list bound to it updates as items are added or
        /// removed. The collection raises its change notices on the thread that makes the change,
        /// so changes are best made on the UI thread.
        /// </summary>
        public ObservableCollection<MS_WorkOrderNotify> listWorkOrderNotifys = new ObservableCollection<MS_WorkOrderNotify>();

        /// <summary>
        /// Kept separate from listWorkOrderNotifys. Like that list, it raises change notices to
        /// bound views on the thread that changes it.
        /// </summary>
        public ObservableCollection<MS_WorkOrderNotify> listMSWorkOrderNotifys = new ObservableCollection<MS_WorkOrderNotify>();

        /// <summary>  
        /// 称量Hold 1维持 0纠正
        /// </summary> 
        protected NextMeasuringEnum CurrentMeasuringFlag = NextMeasuringEnum.MeasuringDefault;

        /// <summary>  
        /// 称量是否有不合格 异常 纠正
        /// </summary> 
        protected NextInBarrelEnum CurrentInBarrelFlag = NextInBarrelEnum.NotIntoBarrel;

        /// <summary>  
        ///  外部称量站
        /// </summary> 
        public bool isOutsideWeighing = false;
        #endregion

        #region Safe_Scale 安全称相关代码
        /// <summary>
        /// A const, so its value is copied into each assembly that reads it at build time. Changing
        /// it needs every such assembly to be rebuilt.
        /// </summary>
        protected const int EmptyScaleNum = 2;

        /// <summary>
        /// Assigned in the constructor only after TanksRealTime and Alarm are built. It is read
        /// later by the print, stock, order and manual paths for switches such as SmartMode,
        /// FoolProofing, PrintBarcode and CreateBarcode.
        /// </summary>
        protected SystemSetting systemSetting { get; set; }

        /// <summary>  
        /// 队列方罐桶
        /// </summary> 
        protected Queue<WorkBatch> QueueWorkBatchs { get; set; }

        /// <summary>  
        /// 基础配料方程
        /// </summary> 
        private ConvertHelper<FormulaDetailModel> chFormulaDetailModel = new ConvertHelper<FormulaDetailModel>();

        /// <summary>  
        /// 溜槽明细表
        /// </summary> 
        protected List<ConduitModel> listConduitModels { get; set; }

        /// <summary>
        /// Created empty in the constructor, so code reading it after construction finds a list
        /// rather than null, unless construction failed before that step.
        /// </summary>
        protected List<GetDataCompleteModel> listDataUpLoads { get; set; }

        /// <summary>  
        /// 初始化LOAD完成
        /// </summary> 
        protected List<ResetInitLoadCompleteModel> listResets { get; set; }

        /// <summary>
        /// Kept from the constructor argument. Its Manual text becomes manualBucket, and it is
        /// handed on to the TanksNotify constructor.
        /// </summary>
        protected InertiaSetting InertiaSetting;

        /// <summary>  
        /// 打印条码
        /// </summary> 
        protected PrintBarcode printBarcode;
        /// <summary>  
        /// 打印异常重称条码
        /// </summary> 
        protected PrintBarcode printErrorBarcode;

        /// <summary>  
        /// 打印2维
        /// </summary> 
        protected Printer barcodePrinter;

        protected FactoryConfigBase factoryConfigBase;

        protected SystemConfigBase systemConfigBase;

        /// <summary>
        /// Serves loading the next work order, reading changed order parameters, and the background
        /// order-state updates made by UpdateWorkOrderState.
        /// </summary>
        protected B_WorkOrder b_WorkOrder = new B_WorkOrder();
        /// <summary>
        /// Serves full and real-time weighing records, progress entries, progress and speed
        /// queries, the 2D label data query and the calibration saves. Some of these calls run on
        /// worker threads and some on the caller's thread.
        /// </summary>
        protected B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();
        /// <summary>
        /// Used only by the background flow save. The separate BFlow field below, of the same type,
        /// is used for the synchronous inch-history write.
        /// </summary>
        protected B_Flow b_Flow = new B_Flow();

        /// <summary>  
        /// 桶管理
        /// </summary> 
        private B_MaterialAndBucket bmb = new B_MaterialAndBucket();

        /// <summary>
        /// Used only inside the AddAlarm worker, so its calls run on a thread-pool thread.
        /// </summary>
        private B_Alarm b_alarm = new B_Alarm();

        /// <summary>
        /// Called directly by AddInchHistoryModel on the caller's thread, with no worker.
        /// </summary>
        private B_Flow BFlow = new B_Flow();

        /// <summary>
        /// Guards listResets in ONS_ResetInLoadComplete. Marking one line complete and checking
        /// whether all lines are complete then happen as one step.
        /// </summary>
        private object LockResetLoad = new object();

        /// <summary>  
        /// 条码扫描
        /// </summary> 
        private BarcodeScanning BarcodeScanning;

        /// <summary>  
        /// 手动称量
        /// </summary> 
        protected MMScale ManualScale;

        /// <summary>
        /// Filled once in the constructor. For example, a Manual text of "1,,3," gives the two
        /// entries "1" and "3".
        /// </summary>
        protected string[] manualBucket;
        #endregion

        #region 公用变量
        /// <summary>
        /// Tanks are reached by reflection as properties named "TankNotify_" plus the tank or
        /// channel number, with '.' replaced by '_'. GetMaterialStock, GetMaterialTank and
        /// UpdateMachineVATParameters all depend on that naming.
        /// </summary>
        public TanksNotify TanksRealTime { get; set; }
        /// <summary>
        /// Built in the constructor and passed to each manual window, so the window and the station
        /// share the same batch notify object.
        /// </summary>
        public WoBatchsNotify WoBatchsRealTime { get; set; }
        /// <summary>
        /// Its PCAlarm value decides whether GetMaterialStock writes the low-stock alarm again. Its
        /// AlarmChange method is called when the language changes.
        /// </summary>
        public AlarmNotify Alarm { get; set; }
        /// <summary>
        /// Shared with TanksRealTime and the manual window. This class reads Auto and
        /// UNBlockCylinder from it, and writes RunningTime, WorkOrderPercent and MachineSpeed.
        /// </summary>
        public MachineNotify MachineRealTime { get; set; }
        public MachineNotify MachineRealTime_02 { get; set; }
        /// <summary>
        /// Created once in the constructor and then reused. GetWorkOrder and
        /// ONS_ControlResetComplete call Dispose on it, and GetWorkOrder fills the same object
        /// again, so anyone holding this reference sees the new order.
        /// </summary>
        public WorkOrderModel CurrentWorkOrder { get; set; }


        /// <summary>
        /// Created in the constructor and exposed for binding.
        /// </summary>
        public BarcodeNotify BarcodeNotify { get; set; }
        #endregion

        #region 外部使用的事件
        /// <summary>
        /// Raised from the completed handler of UpdateWorkOrderState's worker, after the database
        /// write has been attempted, whether or not it succeeded.
        /// </summary>
        public delegate void WorkOrderChangeEventArgs(string workOrderNo);
        public event WorkOrderChangeEventArgs WorkOrderChange;

        /// <summary>
        /// Raised with a null argument when the manual window asks for a recipe to be chosen.
        /// </summary>
        public delegate void ActionEventArgs(object obj);
        public event ActionEventArgs FormualToChoose;


        /// <summary>
        /// Raised by both UpdateEndQueue overloads after a barrel has been stamped. It carries the
        /// loaded order number and its current batch.
        /// </summary>
        public delegate void WorkOrderBatchChangeEventArgs(string workOrderNo, int Batch);
        public event WorkOrderBatchChangeEventArgs WorkOrderBatchChange;



        /// <summary>
        /// Returns a string. With more than one handler attached, a multicast delegate call returns
        /// only the last handler's result.
        /// </summary>
        public delegate string CustomActionEventArgs(object obj);
        public event CustomActionEventArgs LicenseEvent;
        #endregion

        #region 构造函数
        /// <summary>
        /// Construction runs in a fixed order: notify objects and their handlers, then settings and
        /// printer templates, then the derived init hooks, then background loads of stock and tank
        /// data, and last the scanner and the device printer. Because virtual hooks are called
        /// here, a derived class's overrides run before its own constructor body.
        /// </summary>
        public SwitchScale(SystemSetting systemSetting, InertiaSetting InertiaSetting)
        {

            // One try covers every step, so the constructor itself never throws. A failed step
            // instead leaves later fields unset.
            try
            {

                // A null Manual value makes Split throw here. The catch below then skips all of
                // construction, including the notify objects.
                this.InertiaSetting = InertiaSetting;
                // Empty entries are dropped, so a trailing or doubled comma in the Manual setting
                // adds no blank bucket.
                manualBucket = InertiaSetting.Manual.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);


                // MachineRealTime has to exist before TanksRealTime, because TanksRealTime is
                // built from it. Alarm has to exist before GetMaterialStock, which reads
                // Alarm.PCAlarm.
                MachineRealTime = new MachineNotify();
                // The tank object is built from the constructor parameter. The systemSetting field
                // is only assigned further down.
                TanksRealTime = new TanksNotify(MachineRealTime, InertiaSetting, systemSetting);
                // Both tank events go to virtual hooks, so only a derived station's overrides act
                // on measuring flag changes and vibration.
                TanksRealTime.MeasuringFlagChangeEvent += ONS_TanksRealTime_MeasuringFlagChangeEvent;
                // Vibration reports carry the tank number and an object, and they are handled in
                // the same way by an override.
                TanksRealTime.MeasuringVibrate += ONS_TanksRealTime_MeasuringVibrate;
                // Created before the init hooks run, because OnS_InitLoadTanksWoBatch overrides
                // and the manual window work on it.
                WoBatchsRealTime = new WoBatchsNotify();
                // The scale alarm event goes to a virtual hook. Alarm must exist before
                // GetMaterialStock runs, because that method reads PCAlarm.
                Alarm = new AlarmNotify(); Alarm.ScaleAlarmEvent += OnS_Alarm_ScaleAlarmEvent;
                // The first-scale batch cancel event is routed to a virtual hook with an empty
                // base body.
                Alarm.FirstScaleBatchCannelEvent += OnL_Alarm_FirstScaleBatchCannelEvent;
                // The abnormal-lifting event is routed to a virtual hook with an empty base body.
                Alarm.AbnormalLiftingEvent += Alarm_AbnormalLiftingEvent;

                this.systemSetting = systemSetting;
                // Created before the init hooks and GetWorkOrder, which fill this object rather
                // than replacing it.
                CurrentWorkOrder = new WorkOrderModel();
                // Starts as an empty list for upload results.
                listDataUpLoads = new List<GetDataCompleteModel>();
                BarcodeNotify = new BarcodeNotify();

                // 加载打印机模版
                printBarcode = LoadDeviceXml.printBarcode;
                // Both templates come from LoadDeviceXml. PrintBarcode and PrintErrorBarcode write
                // text into these objects before each print, and a null template makes its path
                // print nothing.
                printErrorBarcode = LoadDeviceXml.printErrorBarcode;

                // The init hooks run before stock and tank parameters are loaded. Those loads work
                // on TanksRealTime properties, so the tanks must already be set up.
                OnS_InitLoadTanksWoBatch();
                // The station-specific init hook runs after the tank and batch init hook, so it
                // can rely on whatever that hook has loaded.
                ONS_InitLoadScale();

                // isInitLoad forces the low-stock alarm to be written once on start-up, even when
                // it has not changed.
                GetMaterialStock(isInitLoad: true);
                // Both loads start their own BackgroundWorker, so the constructor can return
                // before stock and tank parameters are filled in.
                GetMaterialTank();

                if (this.systemSetting.FoolProofing)
                {
                    // Barcode scanning is only wired up in fool-proofing mode. Without it
                    // BarcodeScanning stays null and ManualQueryBarcode does nothing.
                    BarcodeScanning = new BarcodeScanning(TanksRealTime, systemSetting);
                    // 条码扫描
                    BarcodeScanning.ScanBarcodeComplete += BarcodeScanning_ScanBarcodeComplete;
                    // A completed add refreshes stock. A test completion calls the scan hook with
                    // ScanOK false. A scan completion passes on its parsed result.
                    BarcodeScanning.AddBarcodeComplete += BarcodeScanning_AddBarcodeComplete;
                    BarcodeScanning.TestBarcodeComplete += BarcodeScanning_TestBarcodeComplete;
                }
                // 打印机初始化
                barcodePrinter = new Printer("MMicroScale01");
            }
            catch (Exception ex)
            {
                // All construction is inside one try. If any step throws, every step after it is
                // skipped, and fields such as barcodePrinter stay null; the print paths check for
                // that null.
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        /// <summary>  
        /// 下料站初始化
        /// </summary> 
        protected virtual void ONS_InitLoadScale()
        {
        }

        /// <summary>
        /// Sets the default style key to SwitchScale, so WPF looks up a theme style keyed by this
        /// type. A derived control keeps this key unless it overrides the metadata itself.
        /// </summary>
        static SwitchScale()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SwitchScale),
                new FrameworkPropertyMetadata(typeof(SwitchScale)));
        }
        #endregion

        #region 系统报警事件
        /// <summary>  
        /// 下料站报警
        /// </summary> 
        protected virtual void OnL_Alarm_FirstScaleBatchCannelEvent()
        { }
        /// <summary>  
        /// 系统报警
        /// </summary> 
        protected virtual void OnS_Alarm_ScaleAlarmEvent(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        { }
        /// <summary>  
        /// 投料口正上升异常-报警一次
        /// </summary> 
        protected virtual void Alarm_AbnormalLiftingEvent()
        { }
        /// <summary>  
        /// 称量状态改变
        /// </summary> 
        protected virtual void ONS_TanksRealTime_MeasuringFlagChangeEvent(bool MeasuringFlag, int BucketNo, object obj)
        { }
        /// <summary>  
        /// 称量状态改变
        /// </summary> 
        protected virtual void ONS_TanksRealTime_MeasuringVibrate(int BucketNo, object obj)
        { }
        #endregion

        #region 系统运行
        /// <summary>  
        /// 系统运行
        /// </summary> 
        protected virtual void OnS_SystemRun() { }

        /// <summary>  
        /// 系统运行完成
        /// </summary> 
        protected virtual void OnL_SystemRunComplete()
        {
            // When the queue is empty, LastOrDefault passes null to UpdateEndQueue. Its first
            // assignment then throws and is logged inside it, and the resets below still run.
            try
            {
                // Called when a run ends. The last queued barrel is stamped with the current work
                // order and the order's state is set to 2, so the closing barrel is recorded
                // before progress and speed are reset.
                UpdateEndQueue(QueueWorkBatchs.LastOrDefault(), NextMeasuringEnum.DifferentFormulaIntoBarrel, NextInBarrelEnum.IntoBarrel, true);

                // The run clock restarts here. Later progress and speed queries read RunningTime
                // as their start point, so both displays begin again from zero.
                MachineRealTime.RunningTime = DateTime.Now;
                // Progress and speed are zeroed, so nothing from the previous run is shown until
                // AddWorkOrderPercent computes them again.
                MachineRealTime.WorkOrderPercent = new decimal(0);
                MachineRealTime.MachineSpeed = new decimal(0);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        #region 初始化Load桶和工单
        /// <summary>  
        /// 初始化桶和工单
        /// </summary> 
        protected virtual void OnS_InitLoadTanksWoBatch()
        {
            // The base body does nothing. This hook runs from the constructor and again from
            // ONS_ControlResetComplete, so an override has to cope with being called more than
            // once.
            try
            {

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        #region 更新队列工单状态
        /// <summary>
        /// Stamps a queued barrel with a copy of the current work order. The recipe lines are
        /// copied into new objects, so later edits to CurrentWorkOrder do not reach batches that
        /// are already queued. Nothing is stamped while the order number is empty.
        /// </summary>
        protected void UpdateEndQueue(WorkBatch queueWorkBatch, NextMeasuringEnum NextFlag)
        {
            try
            {
                // The flag is written before the order check, so the barrel's NextFlag changes
                // even when no order is loaded.
                queueWorkBatch.NextFlag = NextFlag;
                // With a null order the copy is skipped, but the refresh hook and the queue log
                // below still run.
                if (CurrentWorkOrder != null)
                {
                    // An empty WorkOrderNo means no order is loaded, for example after Dispose.
                    // The barrel then keeps its old data and is only logged.
                    if (CurrentWorkOrder.WorkOrderNo != "")
                    {
                        // Batch counters are copied by value. UpdateWorkOrderBatch can later
                        // change FinishBatch and isComplete on the newest queued barrel.
                        queueWorkBatch.CurrentBatch = CurrentWorkOrder.CurrentBatch;
                        queueWorkBatch.Batch = CurrentWorkOrder.Batch;
                        queueWorkBatch.FinishBatch = CurrentWorkOrder.FinishBatch;
                        queueWorkBatch.ProductNo = CurrentWorkOrder.ProductNo;
                        queueWorkBatch.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        queueWorkBatch.FormulaNo = CurrentWorkOrder.FormulaNo;
                        // Marking the barrel as not empty and as weighing makes the queue log show
                        // 1 in its barrel column.
                        queueWorkBatch.isEmptyBarrel = false;
                        queueWorkBatch.isWeighing = true;
                        // Each barrel gets a new list, so two barrels never share a recipe list
                        // object.
                        queueWorkBatch.listBucketFormulas = new List<FormulaDetailModel>();
                        queueWorkBatch.isComplete = CurrentWorkOrder.isComplete;
                        FormulaDetailModel formulaDetailModel;
                        // This list is not checked for null. A null list throws here, and the
                        // state update, event and refresh hook are skipped, with the error logged
                        // by the outer catch.
                        foreach (var source in CurrentWorkOrder.listBucketFormulas)
                        {
                            formulaDetailModel = source;
                            var item = new FormulaDetailModel();
                            item.ActualValue = formulaDetailModel.ActualValue;
                            item.Batch = formulaDetailModel.Batch;
                            item.BU_Code = formulaDetailModel.BU_Code;
                            item.MaterialNo = formulaDetailModel.MaterialNo;
                            item.BucketNo = formulaDetailModel.BucketNo;
                            item.ConduitNo = formulaDetailModel.ConduitNo;
                            item.ConduitSerialNo = formulaDetailModel.ConduitSerialNo;
                            item.LineNo = formulaDetailModel.LineNo;
                            item.ScaleConduitNo = formulaDetailModel.ScaleConduitNo;
                            item.ScaleConduitSerialNo = formulaDetailModel.ScaleConduitSerialNo;
                            item.CurrentBatch = formulaDetailModel.CurrentBatch;
                            item.DenseRank = formulaDetailModel.DenseRank;
                            item.IsJump = formulaDetailModel.IsJump;
                            item.LineNo = formulaDetailModel.LineNo;
                            item.StartBatch = formulaDetailModel.StartBatch;
                            item.SetValue = formulaDetailModel.SetValue;
                            item.Speed1 = formulaDetailModel.Speed1;
                            item.Speed2 = formulaDetailModel.Speed2;
                            item.Speed3 = formulaDetailModel.Speed3;
                            item.Drop = formulaDetailModel.Drop;
                            item.Inch = formulaDetailModel.Inch;
                            item.Tolerance = formulaDetailModel.Tolerance;
                            item.UpperLimit = formulaDetailModel.UpperLimit;
                            queueWorkBatch.listBucketFormulas.Add(item);
                        }

                        // Unlike the bucket list, the source off-bucket list is checked for null.
                        // When it is null, an empty list is still assigned.
                        queueWorkBatch.listOutBucketFormulas = new List<FormulaDetailModel>();
                        if (CurrentWorkOrder.listOutBucketFormulas != null)
                        {
                            foreach (var source in CurrentWorkOrder.listOutBucketFormulas)
                            {
                                formulaDetailModel = source;
                                var item = new FormulaDetailModel();
                                item.ConduitNo = formulaDetailModel.ConduitNo;
                                item.MaterialNo = formulaDetailModel.MaterialNo;
                                item.MaterialName = formulaDetailModel.MaterialName;
                                item.SetValue = formulaDetailModel.SetValue;
                                item.OverproofUp = formulaDetailModel.OverproofUp;
                                item.OverproofDown = formulaDetailModel.OverproofDown;
                                item.Tolerance = formulaDetailModel.Tolerance;
                                queueWorkBatch.listOutBucketFormulas.Add(item);
                            }

                        }
                        // The order is only marked running (state 2) when the next barrel starts a
                        // different recipe.
                        if (NextFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel)
                        {
                            UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, 2);
                        }

                        // This log entry is written only when an order was actually stamped onto
                        // the barrel.
                        var StrInit = new ArrayList();
                        StrInit.Add(string.Format("更新队列->工单:{0},批次:{1}", CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch));
                        Log.GetIns().WriteReadmeLog(StrInit, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                        // Handlers run on the caller's thread, before the refresh hook and the
                        // queue log.
                        if (WorkOrderBatchChange != null)
                        {
                            WorkOrderBatchChange(CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch);
                        }
                    }
                }

                // The refresh hook runs in every case, even when nothing was stamped.
                OnS_RefreshWoBatchs();

                // Items are numbered from Count down to 1 and the array is then reversed, so the
                // log lists the queue in reverse. For example, with 3 items the log shows 1, 2, 3
                // for the last, middle and first items. The "桶" column is 1 when a barrel is
                // present, whether empty or being weighed.
                var str = QueueWorkBatchs.Select((woBatch, index) => string.Format("序号:{0:00},桶:{1},工单号:{2},批次:{3},当前批次:{4}", QueueWorkBatchs.Count - index, woBatch.isEmptyBarrel || woBatch.isWeighing ? 1 : 0, woBatch.WorkOrderNo, woBatch.FinishBatch, woBatch.CurrentBatch)).ToArray();
                Array.Reverse(str);
                var ss = new ArrayList();
                foreach (var item in str)
                {
                    ss.Add(string.Format("队列数据=>{0}", item));
                }
                Log.GetIns().WriteReadmeLog(ss, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);

            }
        }

        /// <summary>
        /// Empty in the base. Both UpdateEndQueue overloads call it after stamping and before
        /// logging the queue.
        /// </summary>
        protected virtual void OnS_RefreshWoBatchs()
        {

        }

        /// <summary>
        /// Same copy as the other overload, but it sets NextInBarrelFlag instead of NextFlag.
        /// Update decides whether the order state is written as 2. It also hands the barrel to the
        /// secondary-station scheduling hook.
        /// </summary>
        protected void UpdateEndQueue(WorkBatch queueWorkBatch, NextMeasuringEnum NextMFlag, NextInBarrelEnum NextFlag, bool Update)
        {
            try
            {
                // Only NextInBarrelFlag is written. The barrel's NextFlag keeps whatever value it
                // had before.
                queueWorkBatch.NextInBarrelFlag = NextFlag;
                if (CurrentWorkOrder != null)
                {
                    if (CurrentWorkOrder.WorkOrderNo != "")
                    {
                        // The fields copied here are the same as in the NextFlag overload. A field
                        // added to one copy needs adding to the other as well.
                        queueWorkBatch.CurrentBatch = CurrentWorkOrder.CurrentBatch;
                        queueWorkBatch.Batch = CurrentWorkOrder.Batch;
                        queueWorkBatch.FinishBatch = CurrentWorkOrder.FinishBatch;
                        queueWorkBatch.ProductNo = CurrentWorkOrder.ProductNo;
                        queueWorkBatch.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        queueWorkBatch.FormulaNo = CurrentWorkOrder.FormulaNo;
                        queueWorkBatch.isEmptyBarrel = false;
                        queueWorkBatch.isWeighing = true;
                        queueWorkBatch.listBucketFormulas = new List<FormulaDetailModel>();
                        queueWorkBatch.isComplete = CurrentWorkOrder.isComplete;
                        FormulaDetailModel formulaDetailModel;
                        foreach (var source in CurrentWorkOrder.listBucketFormulas)
                        {
                            formulaDetailModel = source;
                            var item = new FormulaDetailModel();
                            item.ActualValue = formulaDetailModel.ActualValue;
                            item.Batch = formulaDetailModel.Batch;
                            item.BU_Code = formulaDetailModel.BU_Code;
                            item.MaterialNo = formulaDetailModel.MaterialNo;
                            item.BucketNo = formulaDetailModel.BucketNo;
                            item.ConduitNo = formulaDetailModel.ConduitNo;
                            item.ConduitSerialNo = formulaDetailModel.ConduitSerialNo;
                            item.LineNo = formulaDetailModel.LineNo;
                            item.ScaleConduitNo = formulaDetailModel.ScaleConduitNo;
                            item.ScaleConduitSerialNo = formulaDetailModel.ScaleConduitSerialNo;
                            item.CurrentBatch = formulaDetailModel.CurrentBatch;
                            item.DenseRank = formulaDetailModel.DenseRank;
                            item.IsJump = formulaDetailModel.IsJump;
                            item.LineNo = formulaDetailModel.LineNo;
                            item.StartBatch = formulaDetailModel.StartBatch;
                            item.SetValue = formulaDetailModel.SetValue;
                            item.Speed1 = formulaDetailModel.Speed1;
                            item.Speed2 = formulaDetailModel.Speed2;
                            item.Speed3 = formulaDetailModel.Speed3;
                            item.Drop = formulaDetailModel.Drop;
                            item.Inch = formulaDetailModel.Inch;
                            item.Tolerance = formulaDetailModel.Tolerance;
                            item.UpperLimit = formulaDetailModel.UpperLimit;
                            queueWorkBatch.listBucketFormulas.Add(item);
                        }
                        // A failure while copying the off-bucket lines is logged here, so the
                        // state update, the event and the scheduling hook still run.
                        try
                        {
                            queueWorkBatch.listOutBucketFormulas = new List<FormulaDetailModel>();
                            if (CurrentWorkOrder.listOutBucketFormulas != null)
                            {
                                foreach (var source in CurrentWorkOrder.listOutBucketFormulas)
                                {
                                    formulaDetailModel = source;
                                    var item = new FormulaDetailModel();
                                    item.ConduitNo = formulaDetailModel.ConduitNo;
                                    item.MaterialNo = formulaDetailModel.MaterialNo;
                                    item.MaterialName = formulaDetailModel.MaterialName;
                                    item.SetValue = formulaDetailModel.SetValue;
                                    item.OverproofUp = formulaDetailModel.OverproofUp;
                                    item.OverproofDown = formulaDetailModel.OverproofDown;
                                    item.Tolerance = formulaDetailModel.Tolerance;
                                    queueWorkBatch.listOutBucketFormulas.Add(item);
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Debug);
                        }

                        // When Update is false the stored order state is not touched, but the log,
                        // event and scheduling hook still run.
                        if (Update)
                            UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, 2);

                        var StrInit = new ArrayList();
                        StrInit.Add(string.Format("更新队列->工单:{0},批次:{1}", CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch));
                        Log.GetIns().WriteReadmeLog(StrInit, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                        // Raised only when an order was stamped, just as in the other overload.
                        if (WorkOrderBatchChange != null)
                        {
                            WorkOrderBatchChange(CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch);
                        }
                    }
                }

                OnS_RefreshWoBatchs();

                var str = QueueWorkBatchs.Select((woBatch, index) => string.Format("序号:{0:00},桶:{1},工单号:{2},批次:{3},当前批次:{4}", QueueWorkBatchs.Count - index, woBatch.isEmptyBarrel || woBatch.isWeighing ? 1 : 0, woBatch.WorkOrderNo, woBatch.FinishBatch, woBatch.CurrentBatch)).ToArray();
                Array.Reverse(str);
                var ss = new ArrayList();
                foreach (var item in str)
                {
                    ss.Add(string.Format("队列数据=>{0}", item));
                }
                Log.GetIns().WriteReadmeLog(ss, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                // The scheduling hook runs last, after the barrel has been fully stamped and
                // logged.
                ONO_AddMSScaleSchedulingModelsIn(queueWorkBatch);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);

            }
        }

        /// <summary>  
        /// 更新工单批次
        /// </summary> 
        public bool UpdateWorkOrderBatch(string strWorkOrderNO, int Batch, bool isComplete)
        {
            // The bare catch below turns any exception, for example one from a null queue, into
            // false without logging it.
            try
            {
                // Only the loaded order can change. The method returns false when no order is
                // loaded or when the numbers differ.
                if (CurrentWorkOrder != null)
                {
                    if (CurrentWorkOrder.WorkOrderNo == strWorkOrderNO)
                    {
                        // Lowering FinishBatch lets a run end early. For example, with Batch 10
                        // and FinishBatch 6, AddWeighingRecord treats batch 6 as the last barrel.
                        CurrentWorkOrder.FinishBatch = Batch;
                        CurrentWorkOrder.isComplete = isComplete;
                        // Only the newest queued barrel is changed. Barrels queued earlier for the
                        // same order keep their old FinishBatch and isComplete.
                        var lastBranch = QueueWorkBatchs.LastOrDefault();
                        if (lastBranch != null)
                        {
                            if (lastBranch.WorkOrderNo == strWorkOrderNO)
                            {
                                lastBranch.FinishBatch = Batch;
                                lastBranch.isComplete = isComplete;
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
            catch
            {
                return false;
            }
        }

        /// <summary>  
        /// 更新工单参数时候
        /// </summary> 
        public void UpdateWorkOrderParameter(string WorkOrderNo)
        {
            // A null CurrentWorkOrder throws here, and the error is logged.
            try
            {
                // This only flags the order. The new parameters are read later by whatever checks
                // isUpdateFormula. The WorkOrderNo argument is not compared.
                if (CurrentWorkOrder.WorkOrderNo != "")
                {
                    CurrentWorkOrder.isUpdateFormula = true;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }

        /// <summary>  
        /// 打印条码 重写
        /// </summary> 
        protected void PrintBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            // Callers, AddWeighingRecord among them, reach this method from the worker's completed
            // handler, so the print calls below run on that thread.
            try
            {
                // AddWeighingRecord checks the same flag before calling, so a direct call still
                // honours it.
                if (!systemSetting.PrintBarcode)
                    return;
                // With CreateBarcode set and any factory code except the one compared here, the
                // device printer is used. Otherwise the template path below is taken. FactoryCode
                // must not be null, because ToUpper is called on it.
                if (systemSetting.CreateBarcode && systemSetting.FactoryCode.ToUpper() != "LANTEBEX")
                {
                    if (barcodePrinter != null)
                    {
                        var sumWeighing = 0.0;
                        // Weights are summed in kg and printed in grams. For example, 0.125 +
                        // 0.300 kg in-station plus 0.050 kg outside gives 475 g. A null list
                        // counts as 0.
                        sumWeighing = (workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : (double)workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000) + (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels == null ? 0 : (double)workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000);
                        // The device printer receives the order, the batch as text, the product,
                        // the gram total, the completion barcode and the whole model.
                        barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch.ToString(), workOrderCompletionBarcodeModel.ProductNo, sumWeighing, workOrderCompletionBarcodeModel.Barcode, workOrderCompletionBarcodeModel);

                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                        {
                            //工单打印称量报告
                            if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(err => err.IsError != 0).Count() > 0)
                            {
                                barcodePrinter.PrintErrorBarcode(workOrderCompletionBarcodeModel);
                            }
                        }
                    }
                }
                else
                {
                    // Template path. Nothing is printed when no template was loaded.
                    if (printBarcode != null)
                    {
                        // The 2D layout is used only for the factory code in
                        // Mtd.FactoryCode2DBarcode. Every other case on this path uses the
                        // text-word layout.
                        if (systemSetting.CreateBarcode && systemSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                        {
                            // Both lists must be present and non-empty. Otherwise no field is
                            // filled, but TSCBarcodePrint below still prints the template's
                            // current content.
                            if (printBarcode.print2DCodeTypes != null && printBarcode.print2DCodes != null && printBarcode.print2DCodeTypes.Count > 0 && printBarcode.print2DCodes.Count > 0)
                            {
                                // The query runs synchronously on the calling thread. It supplies
                                // the product, customer order and formula name columns.
                                var dt1 = b_WeighingRecord.GetPrint2DBarcode(workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch);
                                // Rows[0] throws when the query returns no row. The exception is
                                // caught below, so no label is printed.
                                var dr1 = dt1.Rows[0];
                                // Only fields with ValidFlag are filled, in their Order. Fields
                                // without the flag keep their old Text and are left out of the
                                // code.
                                foreach (var barcode1 in printBarcode.print2DCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order))
                                {
                                    // Type selects the source of the value. A null type or a type
                                    // not listed below leaves Text unchanged.
                                    var reg = barcode1.Type;
                                    if (reg != null)
                                    {
                                        switch (reg)
                                        {
                                            case "CompletionBarcode":
                                                barcode1.Text = workOrderCompletionBarcodeModel.Barcode;
                                                break;
                                            case "ProductNo":
                                                // Here ProductNo comes from the database row. The
                                                // FormulaCode case below uses the model's ProductNo
                                                // instead.
                                                barcode1.Text = dr1["ProductNo"].ToString();
                                                break;
                                            case "CusWorkOrderNo":
                                                barcode1.Text = dr1["CusWorkOrderNo"].ToString();
                                                break;
                                            case "WorkOrderNo":
                                                barcode1.Text = workOrderCompletionBarcodeModel.WorkOrderNo;
                                                break;
                                            case "Batch":
                                                barcode1.Text = workOrderCompletionBarcodeModel.Batch.ToString();
                                                break;
                                            case "FormulaCode":
                                                barcode1.Text = workOrderCompletionBarcodeModel.ProductNo;
                                                break;
                                            case "FormulaName":
                                                // The literal label name is replaced by "." so that
                                                // a generic label title is not printed as a formula
                                                // name.
                                                barcode1.Text = dr1["FormulaName"].ToString() == "外加剂标签" ? "." : dr1["FormulaName"].ToString();
                                                break;

                                            case "PartClass":
                                                //物料分类(原菜单拆分 物料id)
                                                //01 主体物料
                                                //02 微量物料
                                                //03 螺杆物料
                                                //04 溜槽物料
                                                //05 手投物料 （磨粉站 DCS没有这个功能，现场貌似都是通过溜槽对应为手投物料）
                                                //06 水物料（搅拌机润罐水）

                                                // 1 = Liquid
                                                // 2=Other
                                                // 3=Powder
                                                // 4=Solid

                                                barcode1.Text = "2";
                                                break;
                                            case "WeighingWeight":
                                                // Unlike the device path, this field counts only
                                                // in-station records. Outside-station weights are
                                                // not added.
                                                barcode1.Text = (workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000).ToString();
                                                break;
                                            case "Unit":
                                                barcode1.Text = "g";
                                                break;
                                            case "WeighingTime":
                                                // The format comes from the template field. A null
                                                // or empty format gives the default general date and
                                                // time text.
                                                barcode1.Text = DateTime.Now.ToString(barcode1.Format);
                                                break;
                                            case "ExDate":
                                                // For example, with CompletedBarcodeExDateAddDays
                                                // set to 30, the expiry is 30 days after now, in the
                                                // field's format.
                                                barcode1.Text = DateTime.Now.AddDays(systemSetting.CompletedBarcodeExDateAddDays).ToString(barcode1.Format);
                                                break;
                                            case "MachineNo":
                                                barcode1.Text = systemSetting.MachineID.ToString();
                                                break;
                                            case "Retain1":
                                                // Reserved fields are cleared, so they add empty
                                                // items between the commas of the joined code.
                                                barcode1.Text = string.Empty;
                                                break;
                                            case "Retain2":
                                                barcode1.Text = string.Empty;
                                                break;
                                            case "Retain3":
                                                barcode1.Text = string.Empty;
                                                break;
                                        }
                                    }
                                }
                                // Every 2D code gets the same content: the Text of the valid
                                // fields, in Order, joined by commas. For example, barcode,
                                // product and batch become "B1,P1,3".
                                printBarcode.print2DCodes.ForEach(b => b.Code = string.Join(",", printBarcode.print2DCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode1 => barcode1.Text)));
                            }
                        }
                        else
                        {

                            // Text-word layout. Each word's Text works as a label prefix, and
                            // Content becomes that prefix followed by the value.
                            if (printBarcode.printWords != null)
                            {
                                string txt;
                                string txt2;
                                string Name;
                                foreach (var barcode in printBarcode.printWords)
                                {
                                    txt = barcode.Text;
                                    // A template text that matches a WPF resource key is replaced
                                    // by the localized resource. Otherwise the text is printed as
                                    // it is.
                                    txt2 = Application.Current.TryFindResource(txt) == null ? txt : Application.Current.TryFindResource(txt).ToString();
                                    Name = txt2;
                                    if (barcode != null)
                                    {
                                        // Keys not listed keep their previous Content, which may
                                        // be left over from an earlier label.
                                        switch (barcode.Key)
                                        {
                                            case "WorkCommand":
                                                barcode.Content = Name + workOrderCompletionBarcodeModel.WorkOrderNo;
                                                break;
                                            case "Batch":
                                                barcode.Content = Name + workOrderCompletionBarcodeModel.Batch;
                                                break;
                                            case "FormulaName":
                                                barcode.Content = Name + workOrderCompletionBarcodeModel.ProductNo;
                                                break;
                                            case "MaterialPackageWeight":
                                                var sumWeighing = 0.0;
                                                sumWeighing = (workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : (double)workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000) + (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels == null ? 0 : (double)workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000);
                                                // For example, a 475 g total prints as the prefix
                                                // followed by "475 g".
                                                barcode.Content = Name + sumWeighing + " g";
                                                break;
                                            case "MachineName":
                                                barcode.Content = Name + systemSetting.MachineID;
                                                break;
                                            case "WeighingTime":
                                                barcode.Content = Name + DateTime.Now.ToString(DateFormatConst.ShowLongDateTimeFormat);
                                                break;
                                            case "EffectiveTime":
                                                // Unlike the 2D ExDate, which comes from
                                                // CompletedBarcodeExDateAddDays, the expiry date
                                                // here is always 7 days ahead.
                                                barcode.Content = Name + DateTime.Now.AddDays(7).ToString(DateFormatConst.ShowDateFormat);
                                                break;
                                            case "Barcode":
                                                // Inside this else branch the condition can only
                                                // hold when CreateBarcode is set and the factory is
                                                // the 2D one; otherwise the Barcode line is left
                                                // blank.
                                                if (systemSetting.CreateBarcode && systemSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                                                {
                                                    barcode.Content = Name + workOrderCompletionBarcodeModel.Barcode;
                                                }
                                                else
                                                {
                                                    barcode.Content = string.Empty;
                                                }
                                                break;
                                        }
                                    }
                                }
                            }

                            // Every code element in the template gets the same completion barcode.
                            if (printBarcode.printCodes != null)
                            {
                                printBarcode.printCodes.ForEach(b => b.Code = workOrderCompletionBarcodeModel.Barcode);
                            }
                        }

                        // Prints whichever layout was filled. It runs even when the 2D lists were
                        // empty and nothing was filled.
                        printBarcode.TSCBarcodePrint();

                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                        {
                            //工单打印称量报告
                            if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(err => err.IsError != 0).Count() > 0)
                            {
                                PrintErrorBarcode(workOrderCompletionBarcodeModel);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }

        /// <summary>  
        /// 打印异常重称条码 重写
        /// </summary> 
        /// <param name="workOrderCompletionBarcodeModel">配料Barcode</param>
        private void PrintErrorBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // Same enable check as in PrintBarcode, repeated because PrintBarcode calls this
                // method directly.
                if (!systemSetting.PrintBarcode)
                    return;
                // Same path choice as in PrintBarcode, so one label and its error report always
                // use the same kind of printer.
                if (systemSetting.CreateBarcode && systemSetting.FactoryCode.ToUpper() != "LANTEBEX")
                {
                    if (barcodePrinter != null)
                    {
                        barcodePrinter.PrintErrorBarcode(workOrderCompletionBarcodeModel);
                    }
                }
                else
                {
                    if (printErrorBarcode != null)
                    {
                        if (printErrorBarcode.printWords != null)
                        {
                            // Old contents are cleared first, so grid cells that get no item this
                            // time do not keep text from the previous label.
                            printErrorBarcode.printWords.ForEach(c => c.Content = "");
                            // Without records only the cleared words are printed, which gives a
                            // blank error label.
                            if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                            {
                                //加载异常标签界面
                                var workOrderNo = printErrorBarcode.printWords
                                    .Where(name => name.Key == "WorkCommand")
                                    .FirstOrDefault();

                                if (workOrderNo != null)
                                {
                                    var valu1 = workOrderNo.Text;
                                    // The header word's template Text is kept as its prefix. For
                                    // example, the prefix followed by the order number.
                                    workOrderNo.Content = valu1 + workOrderCompletionBarcodeModel.WorkOrderNo;
                                }

                                var Batch = printErrorBarcode.printWords
                                    .Where(name => name.Key == "Batch")
                                    .FirstOrDefault();
                                if (Batch != null)
                                {
                                    var valu1 = Batch.Text;
                                    // Same prefix pattern as the order number, using the batch
                                    // number.
                                    Batch.Content = valu1 + workOrderCompletionBarcodeModel.Batch;
                                }
                                //RowError
                                //首先找出打印标签
                                var RowError = printErrorBarcode.printWords
                                .Where(name => name.Key == "RowError")
                                .FirstOrDefault();
                                if (RowError != null)
                                {
                                    // The summary row uses only the first record with PrintError
                                    // 1, prefixed with AlarmStation.
                                    var weighingValue = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(pe => pe.PrintError == 1).FirstOrDefault();
                                    if (weighingValue != null)
                                    {
                                        // For example, a value of 0.012 kg prints as the
                                        // AlarmStation text followed by "12 g".
                                        RowError.Content = workOrderCompletionBarcodeModel.AlarmStation + ((double)(weighingValue.WeighingValue * 1000)) + " g";
                                    }
                                }

                                // Records with PrintError 2 fill a grid of 5 rows by 4 columns in
                                // ChannelNo_Sort order, left to right. That gives 20 cells. The
                                // 21st record onward matches no case and is not shown. Cells are
                                // found by keys such as "Row2_3".
                                int row = 1;
                                int column = 1;
                                // Records are sorted by ChannelNo_Sort first, so the cell order
                                // follows that key, not the order of the list.
                                foreach (var item in workOrderCompletionBarcodeModel.listWeighingRecordModels.OrderBy(cns => cns.ChannelNo_Sort))
                                {
                                    // Only records with PrintError 2 take a cell. Other records do
                                    // not move the position.
                                    if (item.PrintError == 2)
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
                                                        {
                                                            var valu = printErrorBarcode.printWords
                                                                .Where(name => name.Key == string.Format("Row{0}_{1}", row, column))
                                                                .FirstOrDefault();

                                                            if (valu != null)
                                                            {
                                                                // Cell text is the channel in brackets followed by
                                                                // the weight in grams. For example, 0.125 kg on
                                                                // channel 3 gives "[3]125 g".
                                                                valu.Content = "[" + item.ChannelNo_Sort + "]" + ((double)(item.WeighingValue * 1000)) + " g";
                                                            }
                                                            // Columns 1 to 3 only move on to the next column.
                                                            // Column 4 below wraps to the next row.
                                                            column++;
                                                            break;
                                                        }

                                                    case 4:
                                                        {
                                                            var valu = printErrorBarcode.printWords
                                                             .Where(name => name.Key == string.Format("Row{0}_{1}", row, column))
                                                             .FirstOrDefault();
                                                            if (valu != null)
                                                            {
                                                                valu.Content = "[" + item.ChannelNo_Sort + "]" + ((double)(item.WeighingValue * 1000)) + " g";
                                                            }
                                                            // After column 4 the next record wraps to column 1
                                                            // of the next row.
                                                            column = 1;
                                                            row++;
                                                            break;
                                                        }
                                                }
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        // Printed in every template case, even when no cell was filled.
                        printErrorBarcode.TSCBarcodePrint();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        /// <summary>
        /// Called from inside the GetMaterialStock worker's DoWork, which runs on a thread-pool
        /// thread, so an override runs off the UI thread.
        /// </summary>
        protected virtual void ONS_WriteAlarm(bool Alarm)
        {

        }

        #region 条码扫描
        /// <summary>  
        /// 条码扫描完成
        /// </summary> 
        private void BarcodeScanning_TestBarcodeComplete(int BucketNO, object obj)
        {
            try
            {
                // A test completion always passes ScanOK false, whatever the object argument
                // holds.
                ONS_ScanBarcodeComplete(BucketNO, false);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        /// <summary>  
        /// 条码扫描完成
        /// </summary> 
        private void BarcodeScanning_AddBarcodeComplete(int BucketNO, object obj)
        {
            try
            {
                var StrInit = new ArrayList();
                StrInit.Add("条码扫描完成 存量刷新");
                Log.GetIns().WriteReadmeLog(StrInit, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode));
                // Stock is reloaded in the background after a barcode is added, so the shown
                // quantity includes the new material.
                GetMaterialStock();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        /// <summary>  
        /// 条码扫描完成
        /// </summary> 
        private void BarcodeScanning_ScanBarcodeComplete(int BucketNO, object obj)
        {
            try
            {
                var StrInit = new ArrayList();
                StrInit.Add(string.Format("扫描完成写,桶号{0}", BucketNO));
                Log.GetIns().WriteReadmeLog(StrInit, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode));

                // If no value comes with the scan, it counts as OK. bool.TryParse sets its out
                // value to false on failure, so a value that is not a boolean counts as a failed
                // scan.
                var bordFlow = true;
                if (obj != null)
                {
                    var result = false;
                    // Only the out value decides the result. For example, "True" gives true, while
                    // "yes" fails to parse and gives false.
                    result = (bool.TryParse(obj.ToString(), out bordFlow));
                }

                ONS_ScanBarcodeComplete(BucketNO, bordFlow);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }

        /// <summary>
        /// Does nothing unless fool-proofing created the scanner. Errors thrown by the handler are
        /// logged here.
        /// </summary>
        public void ManualQueryBarcode(string Data)
        {
            try
            {
                if (BarcodeScanning != null)
                {
                    // A typed barcode goes through the same handler as a network scan.
                    BarcodeScanning.netBarcode_DataReceived(null, Data);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        /// <summary> ONS_ScanBarcodeComplete 条码扫描完成
        /// 将RFID写入共享内存之后会调用
        /// </summary> 
        /// <param name="BucketNO">手动采购桶号</param>
        protected virtual void ONS_ScanBarcodeComplete(int BucketNO, bool ScanOK)
        {

        }
        #endregion

        #region 查询工单种配方
        /// <summary>  
        /// 查询工单种配方
        /// </summary> 
        protected bool GetWorkOrder()
        {
            var flag = false;
            try
            {
                // The old order is cleared first, so a failed or empty load leaves
                // CurrentWorkOrder empty instead of holding the previous order.
                CurrentWorkOrder.Dispose();
                DataSet ds = b_WorkOrder.GetWorkOrder(0);

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // Every row of the first table becomes a FormulaDetailModel. Further
                        // tables in the result are not read.
                        List<FormulaDetailModel> modelList = chFormulaDetailModel.ConvertToList(ds.Tables[0]);
                        // Rows are grouped by their order-level columns, and only the first group
                        // is used. Rows that differ in any key, DenseRank for example, fall into
                        // other groups and are ignored.
                        var modelConvert = modelList.GroupBy(w => new
                        {
                            w.WorkOrderNo,
                            w.ProductNo,
                            w.FormulaNo,
                            w.Batch,
                            w.IsJump,
                            w.DenseRank,
                            w.CurrentBatch,
                            w.BU_Code
                        }).ToList();
                        // No rows means no group. The method then returns false, with the order
                        // left cleared.
                        if (modelConvert.Count > 0)
                        {
                            CurrentWorkOrder.BU_Code = modelConvert.FirstOrDefault().Key.BU_Code;
                            CurrentWorkOrder.CurrentBatch = modelConvert.FirstOrDefault().Key.CurrentBatch;
                            CurrentWorkOrder.Batch = modelConvert.FirstOrDefault().Key.Batch;
                            // FinishBatch starts at Batch and isComplete starts true.
                            // UpdateWorkOrderBatch can lower these later.
                            CurrentWorkOrder.FinishBatch = modelConvert.FirstOrDefault().Key.Batch;
                            CurrentWorkOrder.isComplete = true;
                            CurrentWorkOrder.ProductNo = modelConvert.FirstOrDefault().Key.ProductNo;
                            // StartBatch records the batch the run starts from, which is the
                            // current batch of the loaded group.
                            CurrentWorkOrder.StartBatch = modelConvert.FirstOrDefault().Key.CurrentBatch;
                            CurrentWorkOrder.WorkOrderNo = modelConvert.FirstOrDefault().Key.WorkOrderNo;
                            CurrentWorkOrder.FormulaNo = modelConvert.FirstOrDefault().Key.FormulaNo;
                            CurrentWorkOrder.IsJump = modelConvert.FirstOrDefault().Key.IsJump;
                            // The loaded order starts out waiting for its formula download.
                            CurrentWorkOrder.WorkOrderMeasuring = WorkOrderMeasuring.WaitDownLoadFormula;
                            CurrentWorkOrder.listBucketFormulas = new List<FormulaDetailModel>();
                            CurrentWorkOrder.listOutBucketFormulas = new List<FormulaDetailModel>();

                            // A null conduit list throws before any line is added. The catch then
                            // returns false, with the order header already filled.
                            FormulaDetailModel formulaDetailModel;
                            // One detail line is built for every configured conduit, not only
                            // those in the recipe. A conduit with no recipe row keeps the default
                            // values in the new object.
                            foreach (var item in listConduitModels)
                            {
                                formulaDetailModel = new FormulaDetailModel();
                                formulaDetailModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                                formulaDetailModel.FormulaNo = CurrentWorkOrder.FormulaNo;
                                formulaDetailModel.ProductNo = CurrentWorkOrder.ProductNo;
                                formulaDetailModel.ConduitNo = item.ConduitNo;
                                formulaDetailModel.ConduitSerialNo = item.ConduitSerialNo;
                                formulaDetailModel.LineNo = item.LineNo;
                                formulaDetailModel.ScaleConduitNo = item.ScaleConduitNo;
                                formulaDetailModel.ScaleConduitSerialNo = item.ScaleConduitSerialNo;
                                // The first recipe row with the same ConduitNo wins, and later
                                // rows for that conduit are not read.
                                foreach (var item2 in modelConvert.FirstOrDefault().ToList())
                                {
                                    if (item.ConduitNo == item2.ConduitNo)
                                    {
                                        formulaDetailModel.ActualValue = item2.ActualValue;
                                        formulaDetailModel.Batch = item2.Batch;
                                        formulaDetailModel.BU_Code = item2.BU_Code;
                                        formulaDetailModel.BucketNo = item2.BucketNo;
                                        formulaDetailModel.CurrentBatch = item2.CurrentBatch;
                                        formulaDetailModel.DenseRank = item2.DenseRank;
                                        formulaDetailModel.IsJump = item2.IsJump;
                                        formulaDetailModel.MaterialNo = item2.MaterialNo;
                                        formulaDetailModel.StartBatch = item2.StartBatch;
                                        formulaDetailModel.SetValue = item2.SetValue;
                                        formulaDetailModel.Speed1 = item2.Speed1;
                                        // These stored values are switch points, not amounts:
                                        // SetValue minus the configured offset, and never below 0.
                                        // For example, SetValue 10 with Speed2 3 gives 7; with
                                        // Speed2 12 it gives 0.
                                        formulaDetailModel.Speed2 = item2.SetValue - item2.Speed2 > 0 ? item2.SetValue - item2.Speed2 : 0;
                                        formulaDetailModel.Speed3 = item2.SetValue - item2.Speed3 > 0 ? item2.SetValue - item2.Speed3 : 0;
                                        formulaDetailModel.Inch = (item2.SetValue - item2.Inch) > 0 ? (item2.SetValue - item2.Inch) : 0;
                                        // In smart mode Drop is passed on unchanged. Otherwise it
                                        // becomes SetValue minus Drop, floored at 0, like the
                                        // speeds.
                                        if (systemSetting.SmartMode)
                                        {
                                            formulaDetailModel.Drop = item2.Drop;
                                        }
                                        else
                                        {
                                            formulaDetailModel.Drop = item2.SetValue - item2.Drop > 0 ? item2.SetValue - item2.Drop : 0;
                                        }
                                        formulaDetailModel.Tolerance = item2.Tolerance;
                                        // UpperLimit is SetValue plus Tolerance. For example, 10 +
                                        // 0.2 gives 10.2.
                                        formulaDetailModel.UpperLimit = item2.SetValue + item2.Tolerance;
                                        break;
                                    }
                                }
                                // Every conduit line is added, matched or not, so the list always
                                // has one line per configured conduit.
                                CurrentWorkOrder.listBucketFormulas.Add(formulaDetailModel);
                            }

                            // With MSBucket set, the off-bucket lines are recipe rows whose
                            // conduit starts with "MT.". Otherwise they are rows with no conduit.
                            // For example, conduit "MT.1" counts only in the first case, and an
                            // empty conduit only in the second.
                            List<FormulaDetailModel> listOutBucketFormula = new List<FormulaDetailModel>();
                            //加剂是否按照桶称形式处理外加剂
                            if (systemSetting.MSBucket)
                            {
                                listOutBucketFormula = modelConvert.FirstOrDefault().Where(cn => cn.ConduitNo != "" && cn.ConduitNo != null && cn.ConduitNo.StartsWith("MT.")).ToList();
                            }
                            else
                            {
                                listOutBucketFormula = modelConvert.FirstOrDefault().Where(cn => cn.ConduitNo == "" || cn.ConduitNo == null).ToList();
                            }

                            // These rows are copied into new objects, so later edits to the order
                            // do not change the grouped source rows.
                            foreach (var source in listOutBucketFormula)
                            {
                                formulaDetailModel = source;
                                var item = new FormulaDetailModel();
                                item.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                                item.FormulaNo = CurrentWorkOrder.FormulaNo;
                                item.Batch = formulaDetailModel.Batch;
                                item.ConduitNo = formulaDetailModel.ConduitNo;
                                item.CurrentBatch = formulaDetailModel.CurrentBatch;
                                item.MaterialNo = formulaDetailModel.MaterialNo;
                                item.MaterialName = formulaDetailModel.MaterialName;
                                item.SetValue = formulaDetailModel.SetValue;
                                item.Tolerance = formulaDetailModel.Tolerance;
                                // Overproof bounds are SetValue plus and minus Tolerance. For
                                // example, 5 ± 0.1 gives 5.1 and 4.9.
                                item.OverproofUp = formulaDetailModel.SetValue + formulaDetailModel.Tolerance;
                                item.OverproofDown = formulaDetailModel.SetValue - formulaDetailModel.Tolerance;
                                // Each off-bucket line starts in the Ordered metering state.
                                item.MaterialMeteringState = MaterialMeteringStateEnum.Ordered;
                                CurrentWorkOrder.listOutBucketFormulas.Add(item);
                            }
                            // True only after both lists are built. Any exception before this
                            // point returns false through the catch.
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
                return flag;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
                return false;
            }
        }
        /// <summary>  
        /// 配方下单时候通知共享区显示配方
        /// </summary> 
        protected bool UpdateFormulaDetail(string WorkOrderNo)
        {
            //明细下单时候先取公用的参数后 判断明细里面是否有特殊要求

            var flag = false;
            try
            {
                // Reads the changed parameters for this order number. The second argument is
                // passed as null.
                DataSet ds = b_WorkOrder.GetWorkOrderUpdateParameter(WorkOrderNo, null);

                if (ds != null)
                {
                    // Values are applied only while the given order is still the loaded one.
                    // Otherwise nothing changes and false is returned.
                    if (ds.Tables.Count > 0)
                    {
                        //将修改的值更新溜槽值
                        if (CurrentWorkOrder != null && CurrentWorkOrder.WorkOrderNo == WorkOrderNo)
                        {
                            foreach (var item in CurrentWorkOrder.listBucketFormulas)
                            {
                                // Every row whose ChannelNo equals the line's conduit is applied
                                // in turn, so a later matching row overrides an earlier one.
                                foreach (DataRow dr2 in ds.Tables[0].Rows)
                                {
                                    if (item.ConduitNo == dr2["ChannelNo"].ToString())
                                    {
                                        // Switch points are computed again from the line's current
                                        // SetValue, as in GetWorkOrder. For example, SetValue 10
                                        // with a new Speed2 of 4 gives 6.
                                        item.Speed2 = (item.SetValue - decimal.Parse(dr2["Speed2"].ToString())) > 0 ? (item.SetValue - decimal.Parse(dr2["Speed2"].ToString())) : 0;
                                        item.Speed3 = (item.SetValue - decimal.Parse(dr2["Speed3"].ToString())) > 0 ? (item.SetValue - decimal.Parse(dr2["Speed3"].ToString())) : 0;

                                        // In smart mode Drop keeps its current value, and only the
                                        // other parameters change.
                                        if (systemSetting.SmartMode)
                                        {
                                            item.Drop = item.Drop;
                                        }
                                        else
                                        {
                                            item.Drop = (item.SetValue - decimal.Parse(dr2["Drop"].ToString())) > 0 ? (item.SetValue - decimal.Parse(dr2["Drop"].ToString())) : 0;
                                        }
                                        item.Inch = (item.SetValue - decimal.Parse(dr2["Inch"].ToString())) > 0 ? (item.SetValue - decimal.Parse(dr2["Inch"].ToString())) : 0;
                                        // Tolerance is replaced and UpperLimit computed again, for
                                        // example 10 + 0.3 gives 10.3. A column that will not
                                        // parse as a decimal throws: lines already changed keep
                                        // their new values, and false is returned.
                                        item.Tolerance = decimal.Parse(dr2["Tolerance"].ToString());
                                        item.UpperLimit = item.SetValue + decimal.Parse(dr2["Tolerance"].ToString());
                                    }
                                }
                            }
                            // Returns true even when no row matched any conduit.
                            flag = true;
                        }
                    }
                }

                return flag;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
                return false;
            }
        }
        #endregion

        #region 修改工单状态
        /// <summary>  
        /// 修改工单状态
        /// </summary> 
        protected void UpdateWorkOrderState(string strWorkOrderNo, int OrderState)
        {
            try
            {
                // The database write runs on a worker thread, so the caller returns before the
                // state is stored.
                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.DoWork += (send, args) =>
                {
                    try
                    {
                        // A failed write is only logged at warning level. WorkOrderChange is still
                        // raised afterwards.
                        bool flag = b_WorkOrder.UpdateWorkOrderState(strWorkOrderNo, OrderState);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.Warn);
                    }

                };
                // RunWorkerCompleted is posted through the SynchronizationContext current at
                // RunWorkerAsync. When the worker is started from the UI thread, WorkOrderChange
                // handlers run there.
                bgWorker.RunWorkerCompleted += (send, args) =>
                {
                    if (WorkOrderChange != null)
                    {
                        WorkOrderChange(strWorkOrderNo);
                    }
                    bgWorker.Dispose();
                };
                bgWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        #region 保存称量记录
        /// <summary>  
        /// 系统疏散，保存称量记录
        /// </summary> 
        protected void AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch StartQueueWorkBatch)
        {
            try
            {
                RunWorkerCompletedEventHandler bgWorkerCompleted = null;
                using (BackgroundWorker bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The record is saved first. The state update and printing wait for it
                            // in the completed handler below.
                            bool flag =
                            b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Warn);
                        }
                    };

                    bgWorker.RunWorkerCompleted += bgWorkerCompleted = (send, args) =>
                    {
                        try
                        {
                            // Without a barrel there is no state update, but printing can still
                            // follow.
                            if (StartQueueWorkBatch != null)
                            {
                                // Only the last barrel changes the order state: FinishBatch 10
                                // with CurrentBatch 10 qualifies, CurrentBatch 9 does not. The
                                // state is 3 when the order is complete or FinishBatch reaches
                                // Batch, and 1 otherwise. For example, isComplete false, Batch 10
                                // and FinishBatch 6 gives 1.
                                if (StartQueueWorkBatch.FinishBatch <= StartQueueWorkBatch.CurrentBatch)
                                {
                                    //最后一罐
                                    //判断是否是最后一罐
                                    UpdateWorkOrderState(StartQueueWorkBatch.WorkOrderNo, StartQueueWorkBatch.isComplete ? 3 : StartQueueWorkBatch.FinishBatch >= StartQueueWorkBatch.Batch ? 3 : 1);
                                }
                            }

                            // Labels are printed automatically only in Auto mode.
                            if (MachineRealTime.Auto)
                            {
                                var StrInit = new ArrayList();
                                StrInit.Add(string.Format("打印标签", workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch, workOrderCompletionBarcodeModel.ProductNo));
                                Log.GetIns().WriteReadmeLog(StrInit, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.LabelPrint));

                                // PrintBarcode checks the same flag again itself.
                                if (systemSetting.PrintBarcode)
                                {
                                    PrintBarcode(workOrderCompletionBarcodeModel);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Warn);
                        }
                        bgWorker.Dispose();
                    };
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        #region 保存实时称量记录
        /// <summary>  
        /// 称量完成后保存实时记录
        /// </summary> 
        protected void AddRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                // The record save runs on a worker thread, and the caller does not wait for it.
                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.DoWork += (send, args) =>
                {
                    try
                    {
                        bool flag =
                        b_WeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.Warn);
                    }
                };

                bgWorker.RunWorkerCompleted += (send, args) =>
                {
                    // Stock is refreshed only after the new record is saved, so the displayed
                    // quantity includes this weighing.
                    GetMaterialStock();
                    bgWorker.Dispose();
                };
                bgWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        #region 保存自动流程
        /// <summary>
        /// The worker reads the same list object the caller passed. Changes the caller makes before
        /// the save runs are seen by the save.
        /// </summary>
        protected void AddWorkOrderElmeRenModels(List<WorkOrderElmeRenModel> ListWorkOrderElmeRenModels)
        {
            try
            {
                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.DoWork += (send, args) =>
                {
                    try
                    {
                        bool flag =
                        b_Flow.AddWorkOrderElmeRenModels(ListWorkOrderElmeRenModels);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.Warn);
                    }
                };
                bgWorker.RunWorkerCompleted += (send, args) =>
                {
                    bgWorker.Dispose();
                };
                bgWorker.RunWorkerAsync();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        #region 获取现场存量
        /// <summary>  
        /// 获取现场存量
        /// </summary> 
        public void GetMaterialStock(bool isInitLoad = false)
        {
            try
            {

                RunWorkerCompletedEventHandler bgWorkerCompleted = null;
                using (BackgroundWorker bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Quantities are written into TankNotify properties found by name:
                            // "TankNotify_" plus BucketNo with '.' replaced by '_'. Rows with no
                            // matching property are skipped.
                            DataSet ds = bmb.GetBucketsQty();

                            // alarm starts as false, so a table with no matching rows computes the
                            // low-stock alarm as off.
                            var alarm = false;
                            //查询条件放在前面 减少if
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Reflection runs again for each row, and the lookup matches the
                                // property name exactly.
                                var type = TanksRealTime.GetType();

                                var Propertys = type.GetProperties();
                                var Property = Propertys.FirstOrDefault(x => x.Name == string.Format("TankNotify_{0}", dr["BucketNo"].ToString().Replace('.', '_')));
                                if (Property != null)
                                {
                                    // The property type name must be exactly TankNotify. A
                                    // property with a matching name but another type is skipped.
                                    if (Property.PropertyType.Name == "TankNotify")
                                    {
                                        object value = Property.GetValue(TanksRealTime, null);
                                        TankNotify tankNotify = (TankNotify)value;

                                        // Buckets above the scale count times buckets per scale
                                        // are skipped. When LastScaleNoCheck is set, the last
                                        // scale is left out. For example, with 4 scales of 12, the
                                        // limit is 36 with the check and 48 without.
                                        var BucketNoMax = systemSetting.LastScaleNoCheck
                                            ? (systemSetting.ScaleNum - 1) * systemSetting.EachScaleBucketNum
                                            : systemSetting.ScaleNum * systemSetting.EachScaleBucketNum;
                                        if (tankNotify.BucketNo > BucketNoMax)
                                        {
                                            continue;
                                        }
                                        // The quantity is shown with group separators and no
                                        // decimals. For example, Qty 12345.6 shows as "12,346" in
                                        // an English culture.
                                        tankNotify.BucketNoStock = string.Format("{0:N0}", double.Parse(dr["Qty"].ToString()));
                                        // A tank is low when its quantity is under
                                        // BucketLowGaugeValue. One low tank is enough to raise the
                                        // alarm.
                                        tankNotify.LowLevel = systemSetting.BucketLowGaugeValue > double.Parse(dr["Qty"].ToString());
                                        alarm = alarm || tankNotify.LowLevel;
                                    }
                                }
                            }


                            // In fool-proofing mode the alarm is written on start-up and
                            // afterwards only when it changes. Without fool-proofing it is forced
                            // off, and rewritten only while it is on.
                            if (systemSetting.FoolProofing)
                            {
                                if (isInitLoad)
                                {
                                    ONS_WriteAlarm(alarm);
                                }
                                else
                                {
                                    if (Alarm.PCAlarm != alarm)
                                    {
                                        ONS_WriteAlarm(alarm);
                                    }
                                }
                            }
                            else
                            {
                                if (isInitLoad)
                                {
                                    ONS_WriteAlarm(false);
                                }
                                else
                                {
                                    if (Alarm.PCAlarm == true)
                                    {
                                        ONS_WriteAlarm(false);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Warn);
                        }
                    };
                    bgWorker.RunWorkerCompleted += bgWorkerCompleted = (send, args) =>
                    {
                        bgWorker.Dispose();
                    };
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }

        public void GetMaterialTank()
        {
            try
            {
                // Unlike GetMaterialStock, this load has no bucket-number limit, so every matching
                // tank of the machine is filled.
                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.DoWork += (send, args) =>
                {
                    try
                    {
                        // Loads the motor and speed parameters for each tank of this machine.
                        // Tanks are matched by property name as in the stock query. A column that
                        // will not parse throws and stops the rest of the rows; the error is
                        // logged.
                        DataSet ds = bmb.GetMaterialBuckets(systemSetting.MachineID);
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            var type = TanksRealTime.GetType();

                            var Propertys = type.GetProperties();
                            var Property = Propertys.FirstOrDefault(x => x.Name == string.Format("TankNotify_{0}", dr["BucketNo"].ToString().Replace('.', '_')));
                            if (Property != null)
                            {
                                if (Property.PropertyType.Name == "TankNotify")
                                {
                                    object value = Property.GetValue(TanksRealTime, null);
                                    TankNotify tankNotify = (TankNotify)value;
                                    // A database null arrives as DBNull, not null, and
                                    // DBNull.ToString gives an empty string, so both cases yield
                                    // "".
                                    tankNotify.MaterialNo = dr["PartNo"] == null ? "" : dr["PartNo"].ToString();
                                    tankNotify.BigMotorAngle = decimal.Parse(dr["BigMotorAngle"].ToString());
                                    tankNotify.BigMotorRPM = int.Parse(dr["BigMotorRPM"].ToString());
                                    tankNotify.BigMotorHighFreouency = int.Parse(dr["BigMotorHighFreouency"].ToString());
                                    tankNotify.BigMotorLowFreouency = int.Parse(dr["BigMotorLowFreouency"].ToString());
                                    tankNotify.BigMotorReductionRatio = int.Parse(dr["BigMotorReductionRatio"].ToString());
                                    tankNotify.SmallMotorRPM = int.Parse(dr["SmallMotorRPM"].ToString());
                                    tankNotify.SmallMotorFreouency = int.Parse(dr["SmallMotorFreouency"].ToString());
                                    tankNotify.SmallMotorReductionRatio = int.Parse(dr["SmallMotorReductionRatio"].ToString());
                                    tankNotify.FirstSpeed = decimal.Parse(dr["FirstSpeed"].ToString());
                                    tankNotify.SecondSpeed = decimal.Parse(dr["SecondSpeed"].ToString());
                                    tankNotify.ThirdSpeed = decimal.Parse(dr["ThirdSpeed"].ToString());
                                    tankNotify.InchingSpeed = decimal.Parse(dr["InchingSpeed"].ToString());
                                    tankNotify.FirstAngle = decimal.Parse(dr["FirstAngle"].ToString());
                                    tankNotify.SecondAngle = decimal.Parse(dr["SecondAngle"].ToString());
                                    tankNotify.ThirdAngle = decimal.Parse(dr["ThirdAngle"].ToString());
                                    tankNotify.SecondTime = decimal.Parse(dr["SecondTime"].ToString());
                                    tankNotify.ThirdTime = decimal.Parse(dr["ThirdTime"].ToString());
                                    tankNotify.InchingTime = decimal.Parse(dr["InchingTime"].ToString());
                                    tankNotify.FirstInertia = decimal.Parse(dr["FirstInertia"].ToString());
                                    tankNotify.InchingInertia = decimal.Parse(dr["InchingInertia"].ToString());
                                    tankNotify.SecondInertia = decimal.Parse(dr["SecondInertia"].ToString());
                                    tankNotify.ThirdInertia = decimal.Parse(dr["ThirdInertia"].ToString());
                                    // bool.Parse accepts only "True" or "False", in any letter
                                    // case. A value such as "1" throws and stops the remaining
                                    // rows.
                                    tankNotify.IntelligentFlag = bool.Parse(dr["IntelligentFlag"].ToString());

                                    // A numeric entry in the Manual section of Inertia.ini, keyed
                                    // by channel, switches on the fixed inch speed. A value that
                                    // is not a number turns it off. No entry leaves the current
                                    // value.
                                    var UInchStr = INIHelper.Read("Manual", tankNotify.ChannelNo, AppDomain.CurrentDomain.BaseDirectory + "Inertia.ini");
                                    if (!string.IsNullOrEmpty(UInchStr))
                                    {
                                        try
                                        {
                                            // UWInch is set before the parse, so the catch has to
                                            // reset it. For example, "2.5" gives true and 2.5,
                                            // while "abc" gives false and 0.
                                            tankNotify.UWInch = true;
                                            tankNotify.UInchFixSpeed = decimal.Parse(UInchStr);
                                        }
                                        catch
                                        {
                                            tankNotify.UWInch = false;
                                            tankNotify.UInchFixSpeed = new decimal(0);
                                        }
                                    }

                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.Debug);
                    }
                };
                bgWorker.RunWorkerCompleted += (send, args) =>
                {
                    bgWorker.Dispose();
                };
                bgWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        #region 保存报警
        /// <summary>
        /// Only a WorkBatch in obj adds order and batch to the alarm. Any other object fails the
        /// cast, which is logged, and the alarm is saved without them.
        /// </summary>
        protected void AddAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                RunWorkerCompletedEventHandler bgWorkerCompleted = null;
                using (BackgroundWorker bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            AlarmModel alarmModel = new AlarmModel();
                            // AlarmCode is the enum's numeric value as text. For example, a member
                            // with value 5 gives "5".
                            alarmModel.AlarmCode = ((int)AlarmType).ToString();
                            // The text passed as AlarmNo is stored as the message. Order and batch
                            // default to "" and 0.
                            alarmModel.AlarmMsg = AlarmNo;
                            alarmModel.WorkOrderNo = "";
                            alarmModel.Batch = 0;
                            if (obj != null)
                            {
                                try
                                {
                                    WorkBatch workBatch = (WorkBatch)obj;

                                    alarmModel.WorkOrderNo = workBatch.WorkOrderNo;
                                    alarmModel.Batch = workBatch.CurrentBatch;
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, LogType.Debug);
                                }
                            }
                            // Saved even when the cast above failed, in which case the defaults
                            // are kept.
                            b_alarm.AddAlarm(alarmModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Warn);
                        }
                    };

                    bgWorker.RunWorkerCompleted += bgWorkerCompleted = (send, args) =>
                    {
                        bgWorker.Dispose();
                    };
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        #region 保存Inch差值
        protected void AddInchHistoryModel(InchFlowHistoryModel InchFlowHistoryModel)
        {
            try
            {
                // This write is synchronous, unlike the other saves, so it blocks the caller.
                BFlow.AddInchFlowHistory(InchFlowHistoryModel);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        #region 工单进度(统计称量数)
        /// <summary>
        /// A null barrel throws on the first field read. The error is logged, and nothing is saved
        /// or read back.
        /// </summary>
        protected void AddWorkOrderPercent(WorkBatch StartQueueWorkBatch)
        {
            try
            {
                WorkOrderPercentModel workorderP = new WorkOrderPercentModel();
                workorderP.WorkOrderNo = StartQueueWorkBatch.WorkOrderNo;
                workorderP.Batch = StartQueueWorkBatch.CurrentBatch;
                // Entries made by this method are always stored as valid. Only IsStatistics
                // varies.
                workorderP.IsValid = true;


                // A null or empty alarm list counts the barrel in statistics.
                if (StartQueueWorkBatch.AlarmType != null && StartQueueWorkBatch.AlarmType.Count > 0)
                {
                    // Barrels with a surplus or weight-check alarm are stored as not counted in
                    // statistics.
                    if (StartQueueWorkBatch.AlarmType.Where(a => a == AlarmEnum.MeasuringSurplus || a == AlarmEnum.ScaleWeightChecking).Count() > 0)
                    {
                        workorderP.IsStatistics = false;
                    }
                    else
                    {
                        workorderP.IsStatistics = true;
                    }
                }
                else
                {
                    workorderP.IsStatistics = true;
                }

                RunWorkerCompletedEventHandler bgWorkerCompleted = null;
                using (BackgroundWorker bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            bool flag =
                            b_WeighingRecord.AddWorkOrderPercent(workorderP);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Warn);
                        }
                    };

                    bgWorker.RunWorkerCompleted += bgWorkerCompleted = (send, args) =>
                    {
                        // Progress is read back only after the new entry is saved, so it includes
                        // this barrel.
                        GetWorkOrderPercent(workorderP);
                        bgWorker.Dispose();
                    };
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }

        /// <summary>  
        /// 获取称量运行速度
        /// </summary> 
        private void GetWorkOrderPercent(WorkOrderPercentModel workorderP)
        {
            try
            {
                // Both queries receive the model with CreateTime set to the run start held in
                // MachineRealTime.RunningTime, which OnL_SystemRunComplete resets.
                workorderP.CreateTime = MachineRealTime.RunningTime;
                DataSet ds = b_WeighingRecord.GetWorkOrderPercent(workorderP);
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        var bcount = int.Parse(ds.Tables[0].Compute("count(Batch)", string.Format("IsValid={0}", 0)).ToString());
                        var ccount = int.Parse(ds.Tables[0].Compute("count(Batch)", string.Format("IsValid={0}", 1)).ToString());

                        // Progress is the share of valid entries. For example, 3 valid and 1
                        // invalid give 0.75.
                        MachineRealTime.WorkOrderPercent = (decimal)ccount / (bcount + ccount);
                    }
                }

                // MachineSpeed is the average of the diffSecond column. With no rows the speed
                // keeps its previous value.
                DataSet ds2 = b_WeighingRecord.GetWorkOrderSpeed(workorderP);
                if (ds2 != null)
                {
                    if (ds2.Tables.Count > 0)
                    {

                        if (ds2.Tables[0].Rows.Count > 0)
                        {
                            // Up to 20 intervals are averaged in full. Above 20, the 5 lowest and
                            // 5 highest DiffDenseRank values are left out. For example, with 30
                            // rows, ranks 6 to 24 are averaged.
                            if (ds2.Tables[0].Rows.Count <= 20)
                            {
                                // The filter "true" selects every row of the table.
                                MachineRealTime.MachineSpeed = decimal.Parse(ds2.Tables[0].Compute("avg(diffSecond)", "true").ToString());
                            }
                            else
                            {
                                MachineRealTime.MachineSpeed = decimal.Parse(ds2.Tables[0].Compute("avg(diffSecond)", string.Format("DiffDenseRank>{0} and DiffDenseRank<{1} ", 5, ds2.Tables[0].Rows.Count - 5)).ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion

        #region 手动模式下的Begin(测试暂存。)
        /// <summary>  
        /// 避免直接页面启动称量
        /// 1.Remark到系统启动的时间 判断是否达到一定时间
        /// 2.是否有手动投料 的桶
        /// </summary> 
        public bool ONSystemRun()
        {
            // Returns true only when an order was loaded and the run hook was called.
            bool dataUpStatus = false;
            //上下料站校验

            if (systemSetting.OnLineManualScaleType >= 2)
            {
                // When the type value is 2 or more, the derived station's start check must pass
                // first. The base check always passes.
                if (WorkOrderStartCheck())
                {
                    // Without a loadable order the run hook is not called, and false is returned.
                    if (GetWorkOrder())
                    {
                        OnS_SystemRun();
                        dataUpStatus = true;
                    }
                }
            }
            else
            {
                if (GetWorkOrder())
                {
                    OnS_SystemRun();
                    dataUpStatus = true;
                }
            }

            return dataUpStatus;
        }
        /// <summary>  
        /// 显示离线手动模式的配料界面
        /// </summary> 
        public void ONShowManual()
        {
            try
            {
                // A new manual window is created each time, with its handlers attached. ShowDialog
                // blocks until it is closed.
                ManualScale = new MMScale(MachineRealTime, WoBatchsRealTime, TanksRealTime, systemSetting);
                // Handlers are attached to each new window, and ManualScale is replaced by the new
                // instance.
                ManualScale.FormulaToChoose += ManualScale_FormulaToChoose;
                ManualScale.ParameterSave += winManualMode_ParameterSave;
                ManualScale.MeasurementStart += winManualMode_MeasurementStart;
                ManualScale.StopWeighing += winManualMode_StopWeighing;
                ManualScale.PlatformUpDown += winManualMode_PlatformUpDown;
                ManualScale.ConveyorJog += winManualMode_ConveyorJog;
                ManualScale.ScaleCheckStart += winManualMode_ScaleCheckStart;
                ManualScale.SaveScaleCheckDataToDB += winManualMode_SaveScaleCheckDataToDB;

                ManualScale.SaveAutoCheckDataToDB += winManualMode_SaveAutoCheckDataToDB;
                ManualScale.WriteMM += ManualScale_WriteMM;
                ManualScale.WriteCalibration += ManualScale_WriteCalibration;
                ManualScale.BlockCylinderUpDown += ManualScale_BlockCylinderUpDown;


                // ManualScale still refers to the window after it is closed. The forwarders such
                // as GetCheckRealScaleValue check only for null.
                ManualScale.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        /// <summary>  
        /// 系统急转状态 AM换车
        /// </summary> 
        public virtual void ONS_SystemAM(bool AM)
        {

        }
        /// <summary>  
        /// 系统暂停状态
        /// </summary> 
        public virtual void ONS_Pause(bool Pause)
        {

        }
        /// <summary>  
        /// 系统重启
        /// </summary> 
        public virtual void OnS_SystemRestart() { }

        /// <summary>  
        /// 原来中文切换英文
        /// </summary> 
        public void ONL_ChangeLanguage()
        {
            try
            {
                //原数据报警切换
                if (Alarm != null)
                {
                    Alarm.AlarmChange();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }

        /// <summary>  
        /// 重启结束 通知备机继续重启
        /// </summary> 
        protected virtual void OnS_SystemRestartComplete() { }

        /// <summary>  
        /// 控制PC自动消息完成
        /// 解决共享内存 数据不及时
        /// </summary> 
        protected virtual void ONS_ControlResetComplete()
        {
            try
            {
                // The loaded order is cleared before tanks and batches are reloaded, so no stale
                // order survives a control reset.
                CurrentWorkOrder.Dispose();
                OnS_InitLoadTanksWoBatch();
                // ManualScale is set only once the manual window has been opened, so the reset
                // reaches the window only after that.
                if (ManualScale != null)
                {
                    ManualScale.PCRest();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }


        /// <summary>  
        /// ResetInLoad 初始化完成
        /// </summary> 
        protected virtual void ONS_ResetInLoadComplete(int LineNo)
        {
            try
            {
                // The lock keeps two lines that finish at the same time from both seeing
                // everything complete and restarting twice. An unknown LineNo changes nothing, but
                // the completeness check still runs. An empty list restarts at once.
                lock (LockResetLoad)
                {
                    // Only the first model for a LineNo is marked. A second entry with the same
                    // LineNo stays incomplete and holds back the restart.
                    ResetInitLoadCompleteModel resetInitLoadCompleteModel = listResets.Where(t => t.LineNo == LineNo).FirstOrDefault();
                    if (resetInitLoadCompleteModel != null)
                    {
                        resetInitLoadCompleteModel.IsComplete = true;
                    }

                    if (listResets.Where(iw => iw.IsComplete == false).Count() == 0)
                    {
                        // The restart hook runs inside the lock. A Monitor lock is re-entrant, so
                        // an override that calls back into this method on the same thread does not
                        // block.
                        OnS_SystemRestart();
                    }


                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }

        /// <summary>  
        /// 显示工厂配置界面
        /// </summary> 
        public virtual void ONS_ShowFactoryConfig(string Lanaguage, List<WordCodeGroupModel> listWordCodeGroupModels)
        {

        }
        /// <summary>  
        /// 显示系统配置界面
        /// </summary> 
        public virtual void ONS_ShowSystemConfig(string Lanaguage, List<WordCodeGroupModel> listWordCodeGroupModels)
        {

        }

        /// <summary>
        /// When several handlers are attached, only the last handler's return value is returned.
        /// </summary>
        public virtual string ONS_LicenseEvent()
        {
            // Returns an empty string when no handler is attached.
            if (LicenseEvent != null)
                return LicenseEvent(null);
            return string.Empty;
        }

        /// <summary>  
        /// 回传配方明细给主机 原始数据（13台 补料站数据等等）
        /// </summary> 
        private void ManualScale_FormulaToChoose(object obj)
        {
            // The window's argument is dropped, and FormualToChoose always receives null.
            try
            {
                var StrInit = new ArrayList();
                StrInit.Add("选择计量桶配方");
                Log.GetIns().WriteReadmeLog(StrInit, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));


                if (FormualToChoose != null)
                {
                    FormualToChoose(null);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }

        /// <summary>
        /// The dictionary from the window is passed on unchanged to the flow-write hook.
        /// </summary>
        private void ManualScale_WriteMM(Dictionary<int, int> dicValue)
        {
            ONS_ManualFlowWrite(dicValue);
        }

        /// <summary>
        /// Empty in the base, so calibration values from the window are written only by a derived
        /// override.
        /// </summary>
        protected virtual void ManualScale_WriteCalibration(Dictionary<int, double> dicValue)
        {
        }

        /// <summary>  
        /// 手动启动
        /// </summary> 
        /// <param name="FormulaDetailModel">配方明细</param>
        private void winManualMode_MeasurementStart(FormulaDetailModel FormulaDetailModel)
        {
            // The start signal goes to the line of the chosen detail, with state true.
            ONS_ManualSignalWrite(FormulaDetailModel.LineNo, true, ManualMeasuringSignal.StartTheManualMeasurement);
        }

        /// <summary>  
        /// 接收实时称量的值放在调用方法的地方
        /// </summary> 
        protected void GetCheckRealScaleValue(int ScaleNo, decimal ScaleValue)
        {
            // Readings are dropped while no manual window has been created.
            try
            {
                if (ManualScale != null)
                {
                    ManualScale.RecordData(ScaleNo, ScaleValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }

        /// <summary>
        /// Same forwarding as GetCheckRealScaleValue, but to the window's calibration recording.
        /// </summary>
        protected void GetCalibrationRealScaleValue(int ScaleNo, decimal ScaleValue)
        {
            try
            {
                if (ManualScale != null)
                {
                    ManualScale.RecordCalibrationData(ScaleNo, ScaleValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }

        /// <summary>  
        /// 保存方剂标定数据
        /// </summary> 
        private void winManualMode_SaveScaleCheckDataToDB(ScaleCheckModel scm, bool IsUpdateEndTime, bool ISCheck)
        {
            // The save runs synchronously on the caller's thread, and errors are logged.
            try
            {
                b_WeighingRecord.SaveScaleCheckDataToDB(scm, IsUpdateEndTime);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }

        }

        /// <summary>  
        /// 保存称量站标定数据SaveAutoCheckScaleRecord
        /// </summary> 
        private void winManualMode_SaveAutoCheckDataToDB(List<AutoCalibrateScaleModel> listAutoCalibrateScaleModel)
        {
            // The automatic calibration rows are saved synchronously, and errors are logged.
            try
            {
                b_WeighingRecord.SaveAutoCheckScaleRecord(listAutoCalibrateScaleModel);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }

        }

        /// <summary>  
        /// 方剂标定
        /// </summary> 
        private void winManualMode_ScaleCheckStart(object obj)
        {
            ONS_ManualSignalWrite(1, true, ManualMeasuringSignal.ScaleCheckStart);
        }

        private void winManualMode_ConveyorJog(object obj)
        {
            ONS_ManualSignalWrite(1, true, ManualMeasuringSignal.ManualMobileChainConveyor);
        }

        private void winManualMode_PlatformUpDown(object obj)
        {
            ONS_ManualSignalWrite(1, true, ManualMeasuringSignal.MachineUpAndDown);
        }

        private void ManualScale_BlockCylinderUpDown(FormulaDetailModel FormulaDetailModel)
        {
            // Writes the opposite of the current UNBlockCylinder state, so each press toggles the
            // cylinder.
            ONS_ManualSignalWrite(1, MachineRealTime.UNBlockCylinder ? false : true, ManualMeasuringSignal.ManualWeigingBlockCylinder);
        }





        /// <summary>  
        /// 手动停止
        /// </summary> 
        /// <param name="FormulaDetailModel">配方明细</param>
        private void winManualMode_StopWeighing(FormulaDetailModel FormulaDetailModel)
        {
            // The stop signal goes to the line of the given detail, with state true.
            ONS_ManualSignalWrite(FormulaDetailModel.LineNo, true, ManualMeasuringSignal.ManualStopWeighing);
        }

        /// <summary>  
        /// 配方下传
        /// </summary> 
        /// <param name="FormulaDetailModel">配方明细</param>
        private void winManualMode_ParameterSave(FormulaDetailModel FormulaDetailModel, object obj)
        {
            // The detail is forwarded unchanged to the formula-write hook.
            ONS_ManualFormulaWrite(FormulaDetailModel);
        }

        #region 需要继承的方法
        /// <summary>  
        /// 下料站手动超时报警-下料站长时间没有给定信号
        /// </summary> 
        protected virtual void ONS_ManualSignalTimeOutWrite(int LineNo, ManualMeasuringSignal ManualMeasuringSignal) { }
        /// <summary>  
        /// 手动称量模式 发送信号 事件
        /// 需添加溜槽序号，设备名，设备类型相当于三个查询SQL语句
        /// </summary> 
        protected virtual void ONS_ManualSignalWrite(int LineNo, bool State, ManualMeasuringSignal ManualMeasuringSignal) { }

        /// <summary>  
        /// 手动称量模式 配方下方
        /// </summary> 
        /// <param name="FormulaDetailModel">配方明细</param>
        public virtual void ONS_ManualFormulaWrite(FormulaDetailModel FormulaDetailModel) { }

        /// <summary>  
        /// 手动瞬称
        /// </summary> 
        /// <param name="dicValue">串口对应值</param>
        public virtual void ONS_ManualFlowWrite(Dictionary<int, int> dicValue) { }

        /// <summary>
        /// Builds one detail line per conduit for a manual run. Only the chosen conduit gets
        /// values; all the others are zero. The values are divided by 1000, for example SetValue
        /// 500 becomes 0.5. In smart mode Drop is passed on without the division. Returns null when
        /// the manual window is not open.
        /// </summary>
        protected List<FormulaDetailModel> ON_ManualFormulaDetail(FormulaDetailModel FormulaDetailModel)
        {
            List<FormulaDetailModel> Source2 = null;
            try
            {
                if (ManualScale != null)
                {
                    // The window's write button is enabled and the chosen detail shown before the
                    // list is built.
                    ManualScale.FormulaWriteButtonState(true);
                    ManualScale.ShowFormula(FormulaDetailModel);

                    Source2 = new List<FormulaDetailModel>();
                    foreach (var item in listConduitModels)
                    {
                        FormulaDetailModel fmm = new FormulaDetailModel();
                        fmm.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        fmm.FormulaNo = CurrentWorkOrder.FormulaNo;
                        fmm.ProductNo = CurrentWorkOrder.ProductNo;
                        fmm.ConduitNo = item.ConduitNo;
                        fmm.ConduitSerialNo = item.ConduitSerialNo;
                        fmm.LineNo = item.LineNo;
                        fmm.ScaleConduitNo = item.ScaleConduitNo;
                        fmm.ScaleConduitSerialNo = item.ScaleConduitSerialNo;
                        if (item.ConduitNo == FormulaDetailModel.ConduitNo)
                        {
                            // For example, SetValue 500 becomes 0.5. Speed1 is only divided, with
                            // no offset subtracted.
                            fmm.SetValue = FormulaDetailModel.SetValue / 1000;
                            fmm.Speed1 = FormulaDetailModel.Speed1 / 1000;
                            // Switch point is SetValue minus the offset, then divided by 1000,
                            // floored at 0. For example, (500 - 100) / 1000 gives 0.4.
                            fmm.Speed2 = FormulaDetailModel.SetValue - FormulaDetailModel.Speed2 > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Speed2) / 1000 : 0;
                            fmm.Speed3 = FormulaDetailModel.SetValue - FormulaDetailModel.Speed3 > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Speed3) / 1000 : 0;
                            if (systemSetting.SmartMode)
                            {
                                fmm.Drop = FormulaDetailModel.Drop;
                            }
                            else
                            {
                                fmm.Drop = FormulaDetailModel.SetValue - FormulaDetailModel.Drop > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Drop) / 1000 : 0;
                            }

                            fmm.Inch = (FormulaDetailModel.SetValue - FormulaDetailModel.Inch) > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Inch) / 1000 : 0;
                            fmm.Tolerance = FormulaDetailModel.Tolerance;
                            // For example, (500 + 20) / 1000 gives 0.52, while Tolerance itself is
                            // kept unscaled.
                            fmm.UpperLimit = (FormulaDetailModel.SetValue + FormulaDetailModel.Tolerance) / 1000;
                        }
                        else
                        {
                            fmm.SetValue = 0;
                            fmm.Speed1 = 0;
                            fmm.Speed2 = 0;
                            fmm.Speed3 = 0;
                            fmm.Drop = 0;
                            fmm.Inch = 0;
                            fmm.Tolerance = 0;
                            fmm.UpperLimit = 0;
                        }
                        Source2.Add(fmm);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
            // Null when no window is open, or when an exception was thrown before the list was
            // created.
            return Source2;
        }

        /// <summary>
        /// Called by the four-argument UpdateEndQueue after the barrel is stamped and logged. Empty
        /// in the base.
        /// </summary>
        protected virtual void ONO_AddMSScaleSchedulingModelsIn(WorkBatch queueWorkBatch)
        {

        }

        /// <summary>
        /// Empty in the base. A derived station overrides it to act on a completed automatic batch.
        /// </summary>
        protected virtual void ONO_AutoSacleBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch QueueWorkBatch)
        {

        }
        #endregion
        #endregion

        #region 跨站操作
        /// <summary>
        /// These helpers raise each event only when a handler is attached, and they run the
        /// handlers on the calling thread.
        /// </summary>
        protected void doGetMSWeightParamsEvent()
        {
            if (MSWeightParamsEvent != null) MSWeightParamsEvent();
        }

        protected void doGetWorkOrderDetailEvent(AutoScale.Model.ManualPC.WorkOrderModel wom)
        {
            if (MSGetWorkOrderDetailEvent != null) MSGetWorkOrderDetailEvent(wom);
        }

        protected void doMSStartWeighingEvent()
        {
            if (MSStartWeighingEvent != null) MSStartWeighingEvent();
        }

        protected void doMSWorkOrderBatchChangeEvent()
        {
            if (MSWorkOrderBatchChangeEvent != null) MSWorkOrderBatchChangeEvent();
        }

        protected void doMSResetEvent(object obj)
        {
            if (MSResetEvent != null) MSResetEvent(obj);
        }

        protected void doWorkOrderBarcodePrintEvent(string WorkOrderNo)
        {
            if (WorkOrderBarcodePrintEvent != null) WorkOrderBarcodePrintEvent(WorkOrderNo);
        }

        /// <summary>
        /// Public entry for other stations. It passes the model to the virtual
        /// MSScaleBatchComplete, which does nothing in the base.
        /// </summary>
        public void doMSScaleBatchComplete(AutoScale.Model.ManualPC.WorkOrderModel wom)
        {
            MSScaleBatchComplete(wom);
        }

        protected virtual void MSScaleBatchComplete(AutoScale.Model.ManualPC.WorkOrderModel wom)
        { }

        /// <summary>
        /// Returns the result of the virtual method. The base version prints nothing and returns
        /// true.
        /// </summary>
        public bool doPrintCompleteBarcode(object obj)
        {
            return PrintCompleteBarcode(obj);
        }

        protected virtual bool PrintCompleteBarcode(object obj)
        {
            return true;
        }

        /// <summary>
        /// ONSystemRun calls this only when OnLineManualScaleType is 2 or above.
        /// </summary>
        protected virtual bool WorkOrderStartCheck()
        {
            return true;
        }

        /// <summary>
        /// Changes the tank object in memory only. This method writes nothing to the database, and
        /// a null ChannelNo throws and is logged.
        /// </summary>
        public virtual void UpdateMachineVATParameters(MachineVATParametersModel MachineVATParameter)
        {
            try
            {

                var type = TanksRealTime.GetType();

                var Propertys = type.GetProperties();
                // The tank is found by channel name, with '.' replaced by '_'. An unknown channel
                // changes nothing.
                var Property = Propertys.FirstOrDefault(x => x.Name == string.Format("TankNotify_{0}", MachineVATParameter.ChannelNo.Replace('.', '_')));
                if (Property != null)
                {
                    if (Property.PropertyType.Name == "TankNotify")
                    {
                        object value = Property.GetValue(TanksRealTime, null);
                        TankNotify tankNotify = (TankNotify)value;
                        // Sets the same motor and speed fields as GetMaterialTank, except
                        // MaterialNo and IntelligentFlag, which keep their values.
                        tankNotify.BigMotorAngle = MachineVATParameter.BigMotorAngle;
                        tankNotify.BigMotorRPM = MachineVATParameter.BigMotorRPM;
                        tankNotify.BigMotorHighFreouency = MachineVATParameter.BigMotorHighFreouency;
                        tankNotify.BigMotorLowFreouency = MachineVATParameter.BigMotorLowFreouency;
                        tankNotify.BigMotorReductionRatio = MachineVATParameter.BigMotorReductionRatio;
                        tankNotify.SmallMotorFreouency = MachineVATParameter.SmallMotorFreouency;
                        tankNotify.SmallMotorReductionRatio = MachineVATParameter.SmallMotorReductionRatio;
                        tankNotify.SmallMotorRPM = MachineVATParameter.SmallMotorRPM;
                        tankNotify.FirstSpeed = MachineVATParameter.FirstSpeed;
                        tankNotify.SecondSpeed = MachineVATParameter.SecondSpeed;
                        tankNotify.ThirdSpeed = MachineVATParameter.ThirdSpeed;
                        tankNotify.InchingSpeed = MachineVATParameter.InchingSpeed;
                        tankNotify.FirstAngle = MachineVATParameter.FirstAngle;
                        tankNotify.SecondAngle = MachineVATParameter.SecondAngle;
                        tankNotify.ThirdAngle = MachineVATParameter.ThirdAngle;
                        tankNotify.SecondTime = MachineVATParameter.SecondTime;
                        tankNotify.ThirdTime = MachineVATParameter.ThirdTime;
                        tankNotify.InchingTime = MachineVATParameter.InchingTime;
                        tankNotify.FirstInertia = MachineVATParameter.FirstInertia;
                        tankNotify.InchingInertia = MachineVATParameter.InchingInertia;
                        tankNotify.SecondInertia = MachineVATParameter.SecondInertia;
                        tankNotify.ThirdInertia = MachineVATParameter.ThirdInertia;
                        var Speed2 = tankNotify.Speed2;
                        //漏固体的按钮
                        tankNotify.UWInch = MachineVATParameter.UWInch;
                        // UWInch and the fixed speed come straight from the model here, whereas
                        // GetMaterialTank reads them from Inertia.ini.
                        tankNotify.UInchFixSpeed = MachineVATParameter.InchFixSpeed;

                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Debug);
            }
        }
        #endregion
    }
}
