/*
 * Base WPF control for a weighing station. It owns the shared real-time models for machine, tanks,
 * batches, alarms and barcode. It loads the current work order and its per-conduit formulas from
 * the database, keeps a queue of weighing batches, writes records and alarms on background
 * workers, and fills and prints completion labels. The constructor builds the notify objects,
 * routes their events to virtual hooks and starts asynchronous loads of tank stock and motor
 * parameters; device-specific behaviour goes in the many empty virtual methods a subclass
 * overrides. CurrentWorkOrder is the state most methods share: ONSystemRun fills it through
 * GetWorkOrder before OnS_SystemRun, and UpdateEndQueue copies it into a queued WorkBatch.
 */
using AutoScale.BLL.Forms;
using AutoScale.Model;
using Common;
using Melvirix.MicroScale.Business.Common.SystemManage;
using Melvirix.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using Melvirix.MicroScale.Business.CustomModel;
using Melvirix.MicroScale.Business.CustomScale;
using Melvirix.MicroScale.Business.PropertyUI;
using Melvirix.MicroScale.Business.PropertyUI.DProperty;
using Melvirix.MicroScale.Business.SystemConfig;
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
using Application = System.Windows.Application;
using BarcodeNotify = ElmeRen.MicroScale.Business.PropertyUI.BarcodeNotify;
using BarcodeScanning = ElmeRen.MicroScale.Business.CustomScale.BarcodeScanning;
using ConduitModel = ElmeRen.MicroScale.Business.CustomModel.ConduitModel;
using FormulaDetailModel = ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel;
using GetDataCompleteModel = ElmeRen.MicroScale.Business.CustomModel.GetDataCompleteModel;
using MS_WorkOrderNotify = ElmeRen.MicroScale.Business.PropertyUI.MS_WorkOrderNotify;
using MachineNotify = ElmeRen.MicroScale.Business.PropertyUI.DProperty.MachineNotify;
using PrintBarcode = ElmeRen.MicroScale.Business.Common.SystemManage.PrintBarcode;
using SystemSetting = ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass.SystemSetting;
using TankNotify = ElmeRen.MicroScale.Business.PropertyUI.DProperty.TankNotify;
using TanksNotify = ElmeRen.MicroScale.Business.PropertyUI.DProperty.TanksNotify;
using WoBatchsNotify = ElmeRen.MicroScale.Business.PropertyUI.DProperty.WoBatchsNotify;
using WorkBatch = ElmeRen.MicroScale.Business.CustomModel.WorkBatch;
using WorkOrderModel = ElmeRen.MicroScale.Business.CustomModel.WorkOrderModel;
using AlarmNotify = Melvirix.MicroScale.Business.PropertyUI.DProperty.AlarmNotify;
using AutoScale.Business.PropertyUI;
using MMScale = ElmeRen.MicroScale.Business.SystemConfig.MMScale;

namespace Melvirix.MicroScale.Business.CustomMachine
{
    /// <summary>
    /// 人工下线秤改造后
    /// </summary>
    public class SwitchScale : Control
    {
        protected const int EmptyScaleNum = 2;

        /// <summary>
        /// 远程下发MS生产参数处理事件
        /// </summary>
        public delegate void GetMSWeightParamsArgs();

        /// <summary>
        /// 上线后批次切换
        /// </summary>
        public delegate void MSWorkOrderBatchChangeEventArgs();

        /// <summary>
        /// 手动压力传感器复位
        /// </summary>
        /// <param name="obj"></param>
        public delegate void MSResetEventArgs(object obj);

        /// <summary>
        /// 工单条码打印
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        public delegate void WorkOrderBarcodePrintArgs(string WorkOrderNo);

        /// <summary>
        /// 远程下发任务处理事件
        /// </summary>
        public event GetMSWeightParamsArgs MSWeightParamsEvent;

        /// <summary>
        /// 获取工单详情处理事件
        /// </summary>
        public event Action<AutoScale.Model.ManualPC.WorkOrderModel> MSGetWorkOrderDetailEvent;

        /// <summary>
        /// 开始生产事件
        /// </summary>
        public event Action MSStartWeighingEvent;

        /// <summary>
        /// 批次任务切换事件
        /// </summary>
        public event MSWorkOrderBatchChangeEventArgs MSWorkOrderBatchChangeEvent;

        /// <summary>
        /// 手动压力传感器复位事件
        /// </summary>
        public event MSResetEventArgs MSResetEvent;

        /// <summary>
        /// 工单打印
        /// </summary>
        public event WorkOrderBarcodePrintArgs WorkOrderBarcodePrintEvent;

        /// <summary>
        /// 排队下线料仓名称
        /// </summary>
        public string MSStationName = "OnLineScale";
        /// <summary>
        /// 是否小包称量
        /// </summary>
        public bool isOutsideWeighing = false;

        /// <summary>
        /// 完成的工单打印队列
        /// </summary>
        public List<WorkOrderCompletionBarcodeModel> listWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();

        /// <summary>
        /// 自己的工单打印队列
        /// </summary>
        public List<WorkOrderCompletionBarcodeModel> listMSWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();

        /// <summary>
        /// 手动阶排队下线队列
        /// </summary>
        public Queue<WorkBatch> QueueMSWorkBatchs = new Queue<WorkBatch>();

        /// <summary>
        /// 手动阶排队队列显示
        /// </summary>
        public ObservableCollection<MS_WorkOrderNotify> listWorkOrderNotifys = new ObservableCollection<MS_WorkOrderNotify>();

        /// <summary>
        /// 手动阶上线队列显示
        /// </summary>
        public ObservableCollection<MS_WorkOrderNotify> listMSWorkOrderNotifys = new ObservableCollection<MS_WorkOrderNotify>();

        /// <summary>
        /// 下一下称量标识
        /// </summary>
        protected NextMeasuringEnum CurrentMeasuringFlag = NextMeasuringEnum.MeasuringDefault;

        /// <summary>
        /// 下一下进桶标识
        /// </summary>
        protected NextInBarrelEnum CurrentInBarrelFlag = NextInBarrelEnum.NotIntoBarrel;

        /// <summary>
        /// Settings object passed to the constructor. Its flags (PrintBarcode, CreateBarcode,
        /// FoolProofing, MSBucket, OnLineManualScaleType and others) choose branches all through
        /// this class, so most methods assume it is non-null.
        /// </summary>
        protected SystemSetting systemSetting
        {
            get;
            set;
        }
        /// <summary>
        /// Queue of batches whose last element counts as the newest batch. OnL_SystemRunComplete
        /// and UpdateWorkOrderBatch both act on LastOrDefault, and the queue log in UpdateEndQueue
        /// numbers entries so the one added last gets 01.
        /// </summary>
        protected Queue<WorkBatch> QueueWorkBatchs
        {
            get;
            set;
        }
        /// <summary>
        /// Conduit layout that serves as the template for bucket formula lists. GetWorkOrder and
        /// ON_ManualFormulaDetail each emit exactly one formula row per entry, in this list's
        /// order, whether or not a formula row exists for that conduit.
        /// </summary>
        protected List<ConduitModel> listConduitModels
        {
            get;
            set;
        }
        protected List<GetDataCompleteModel> listDataUpLoads
        {
            get;
            set;
        }
        /// <summary>
        /// Per-line reset completion flags. ONS_ResetInLoadComplete marks entries under
        /// LockResetLoad and calls OnS_SystemRestart once no entry is left incomplete.
        /// </summary>
        protected List<ResetInitLoadCompleteModel> listResets
        {
            get;
            set;
        }

        /// <summary>
        /// Turns the first table of the work order query into FormulaDetailModel rows; GetWorkOrder
        /// groups those rows afterwards.
        /// </summary>
        ConvertHelper<FormulaDetailModel> chFormulaDetailModel = new ConvertHelper<FormulaDetailModel>();

        /// <summary>
        /// 料仓实时监控属性
        /// </summary>
        public TanksNotify TanksRealTime { get; set; }
        /// <summary>
        /// 批次实时监控属性
        /// </summary>
        public WoBatchsNotify WoBatchsRealTime { get; set; }
        /// <summary>
        /// 报警属性
        /// </summary>
        public AlarmNotify Alarm { get; set; }
        /// <summary>
        /// 上料机属性
        /// </summary>
        public MachineNotify MachineRealTime { get; set; }
        public MachineNotify MachineRealTime_02 { get; set; }

        /// <summary>
        /// Work order in production. The constructor creates an empty one, and GetWorkOrder
        /// disposes and refills it. UpdateEndQueue, UpdateWorkOrderBatch, UpdateWorkOrderParameter
        /// and UpdateFormulaDetail read or change it, most only when its WorkOrderNo matches or is
        /// non-empty.
        /// </summary>
        public WorkOrderModel CurrentWorkOrder { get; set; }
        /// <summary>
        /// 打印条码属性
        /// </summary>
        public BarcodeNotify BarcodeNotify { get; set; }

        /// <summary>
        /// Data-access objects. Each call on them below runs a query or a write, and most of those
        /// calls run inside background workers rather than on the caller's thread.
        /// </summary>
        protected B_WorkOrder b_WorkOrder = new B_WorkOrder();
        protected B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();
        protected B_Flow b_Flow = new B_Flow();
        B_MaterialAndBucket bmb = new B_MaterialAndBucket();
        B_Alarm b_alarm = new B_Alarm();
        /// <summary>
        /// Second B_Flow instance; it is only used for the inch flow history write, while b_Flow
        /// handles the flow record list.
        /// </summary>
        B_Flow BFlow = new B_Flow();

        /// <summary>
        /// 工单修改
        /// </summary>
        /// <param name="workOrderNo"></param>
        public delegate void WorkOrderChangeEventArgs(string workOrderNo);

        /// <summary>
        /// 按钮事件
        /// </summary>
        /// <param name="obj"></param>
        public delegate void ActionEventArgs(object obj);

        /// <summary>
        /// 客户自定义事件
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public delegate string CustomActionEventArgs(object obj);

        /// <summary>
        /// 修改工单事件
        /// </summary>
        public event WorkOrderChangeEventArgs WorkOrderChange;

        /// <summary>
        /// 配方选择事件
        /// </summary>
        public event ActionEventArgs FormualToChoose;

        /// <summary>
        /// 批次修改事件
        /// </summary>
        /// <param name="workOrderNo"></param>
        /// <param name="Batch"></param>
        public delegate void WorkOrderBatchChangeEventArgs(string workOrderNo, int Batch);

        /// <summary>
        /// 批次修改事件
        /// </summary>
        public event WorkOrderBatchChangeEventArgs WorkOrderBatchChange;

        /// <summary>
        /// 客户自定义License验证 方法
        /// </summary>
        public event CustomActionEventArgs LicenseEvent;

        /// <summary>
        /// 条码校验需要使用实时数据部分
        /// </summary>
        private BarcodeScanning BarcodeScanning;

        /// <summary>
        /// 打印机
        /// </summary>
        protected PrintBarcode printBarcode;

        /// <summary>
        /// 打印机
        /// </summary>
        protected PrintBarcode printErrorBarcode;

        /// <summary>
        /// 配置
        /// </summary>
        protected FactoryConfigBase factoryConfigBase;

        /// <summary>
        /// 系统配置界面
        /// </summary>
        protected SystemConfigBase systemConfigBase;

        /// <summary>
        /// 手动秤
        /// </summary>
        protected MMScale ManualScale;

        /// <summary>
        /// Sets the default style key to this type, so WPF resolves a SwitchScale template from the
        /// theme resources instead of the plain Control style.
        /// </summary>
        static SwitchScale()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SwitchScale), new FrameworkPropertyMetadata(typeof(SwitchScale)));
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="systemSetting"></param>
        public SwitchScale(SystemSetting systemSetting)
        {
            // The order of steps matters. MachineRealTime must exist before TanksRealTime, which
            // receives it, and TanksRealTime and systemSetting must be set before the stock, tank
            // and barcode loaders that read them. An exception here is logged and leaves the
            // control partly built.
            try
            {
                MachineRealTime = new MachineNotify();
                TanksRealTime = new TanksNotify(MachineRealTime);
                // Tank measuring-flag and vibrate events go to virtual hooks that are empty in
                // this class, so a subclass decides what they do.
                TanksRealTime.MeasuringFlagChangeEvent += ONS_TanksRealTime_MeasuringFlagChangeEvent;
                TanksRealTime.MeasuringVibrate += ONS_TanksRealTime_MeasuringVibrate;
                WoBatchsRealTime = new WoBatchsNotify();
                Alarm = new AlarmNotify();
                // Each of the three alarm events is routed to a virtual hook that is empty here
                // and is meant to be overridden.
                Alarm.ScaleAlarmEvent += OnS_Alarm_ScaleAlarmEvent;
                Alarm.FirstScaleBatchCannelEvent += OnL_Alarm_FirstScaleBatchCannelEvent;
                Alarm.AbnormalLiftingEvent += Alarm_AbnormalLiftingEvent;
                this.systemSetting = systemSetting;
                CurrentWorkOrder = new WorkOrderModel();
                this.listDataUpLoads = new List<GetDataCompleteModel>();
                BarcodeNotify = new BarcodeNotify();
                // Both printers come from the shared device loader. Either one may be null, and
                // PrintBarcode and PrintErrorBarcode then skip printing.
                printBarcode = LoadDeviceXml.printBarcode;
                printErrorBarcode = LoadDeviceXml.printErrorBarcode;
                // Both init hooks run before the database loads and are empty in this class.
                OnS_InitLoadTanksWoBatch();
                ONS_InitLoadScale();
                // true marks the initial load, so the low-level alarm is written once regardless
                // of its previous state. Both loaders start background workers and return before
                // any data has arrived.
                GetMaterialStock(true);
                GetMaterialTank();
                // The scanner is only created when fool-proofing is on at construction time.
                // Because of this, ManualQueryBarcode checks it for null, and the scan handlers
                // below only ever fire in that mode.
                if (this.systemSetting.FoolProofing)
                {
                    BarcodeScanning = new BarcodeScanning(TanksRealTime, systemSetting);
                    BarcodeScanning.ScanBarcodeComplete += BarcodeScanning_ScanBarcodeComplete;
                    BarcodeScanning.AddBarcodeComplete += BarcodeScanning_AddBarcodeComplete;
                    BarcodeScanning.TestBarcodeComplete +=BarcodeScanning_TestBarcodeComplete;
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Application); }
        }
        /// <summary>
        /// Hook called from the constructor right after OnS_InitLoadTanksWoBatch; empty in this
        /// class.
        /// </summary>
        protected virtual void ONS_InitLoadScale()
        {
        }

        /// <summary>
        /// 料位传感器报警
        /// </summary>
        protected virtual void OnL_Alarm_FirstScaleBatchCannelEvent()
        {

        }

        /// <summary>
        /// 称重仪表读取事件
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="BucketNo"></param>
        /// <param name="ScaleNo"></param>
        /// <param name="AlarmFlag"></param>
        /// <param name="AlarmNo"></param>
        /// <param name="obj"></param>
        protected virtual void OnS_Alarm_ScaleAlarmEvent(AlarmEnum AlarmType, Int32 BucketNo, Int32 ScaleNo, bool AlarmFlag, string AlarmNo, Object obj)
        {

        }

        /// <summary>
        /// 异常离失重事件
        /// </summary>
        protected virtual void Alarm_AbnormalLiftingEvent()
        {

        }

        /// <summary>
        /// 称量标识改变事件
        /// </summary>
        /// <param name="MeasuringFlag"></param>
        /// <param name="BucketNo"></param>
        /// <param name="obj"></param>
        protected virtual void ONS_TanksRealTime_MeasuringFlagChangeEvent(bool MeasuringFlag, Int32 BucketNo, Object obj)
        {
        }

        /// <summary>
        /// 称量振动事件
        /// </summary>
        /// <param name="BucketNo"></param>
        /// <param name="obj"></param>
        protected virtual void ONS_TanksRealTime_MeasuringVibrate(Int32 BucketNo, Object obj)
        {
        }

        /// <summary>
        /// Hook that ONSystemRun calls only after GetWorkOrder succeeds, so an override can rely on
        /// CurrentWorkOrder being loaded. Empty in this class.
        /// </summary>
        protected virtual void OnS_SystemRun()
        {

        }
        /// <summary>
        /// 批次工单结束
        /// </summary>
        protected virtual void OnL_SystemRunComplete()
        {
            // Updates the newest queued batch: its in-barrel flag becomes IntoBarrel,
            // CurrentWorkOrder is copied into it, and (Update is true) state 2 is posted for the
            // order. Then the run clock, progress and speed readouts are reset. With an empty
            // queue, LastOrDefault gives null, UpdateEndQueue logs the resulting exception, and
            // the readouts are still reset.
            try
            {
                UpdateEndQueue(QueueWorkBatchs.LastOrDefault(), NextMeasuringEnum.DifferentFormulaIntoBarrel, NextInBarrelEnum.IntoBarrel, true);
                // GetWorkOrderPercent copies RunningTime into CreateTime of its progress queries,
                // so this restamp changes what later progress and speed queries receive.
                MachineRealTime.RunningTime = DateTime.Now;
                MachineRealTime.WorkOrderPercent = 0;
                MachineRealTime.MachineSpeed = 0;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 读取控制器每个批次配方
        /// </summary>
        protected virtual void OnS_InitLoadTanksWoBatch()
        {
            // Called at construction and again after a controller reset. The body is empty here,
            // so per-batch data is reloaded only by an override.
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 加入排队队列
        /// </summary>
        /// <param name="queueWorkBatch"></param>
        /// <param name="NextFlag"></param>
        protected void UpdateEndQueue(WorkBatch queueWorkBatch, NextMeasuringEnum NextFlag)
        {
            // Sets the measuring flag first. Only when a work order is loaded (CurrentWorkOrder
            // non-null and its number not empty) does it overwrite the batch's order fields and
            // rebuild both formula lists. Without a loaded order, only the flag changes before the
            // queue is logged. A null queueWorkBatch throws on the first assignment, is logged,
            // and nothing else runs.
            try
            {
                queueWorkBatch.NextFlag = NextFlag;
                if (CurrentWorkOrder != null && CurrentWorkOrder.WorkOrderNo != "")
                {
                    queueWorkBatch.CurrentBatch = CurrentWorkOrder.CurrentBatch;
                    queueWorkBatch.Batch = CurrentWorkOrder.Batch;
                    queueWorkBatch.FinishBatch = CurrentWorkOrder.FinishBatch;
                    queueWorkBatch.ProductNo = CurrentWorkOrder.ProductNo;
                    queueWorkBatch.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                    queueWorkBatch.FormulaNo = CurrentWorkOrder.FormulaNo;
                    // The batch is marked as weighing and not as an empty barrel; in the queue log
                    // this shows as barrel value 1.
                    queueWorkBatch.isEmptyBarrel = false;
                    queueWorkBatch.isWeighing = true;
                    queueWorkBatch.isComplete = CurrentWorkOrder.isComplete;

                    // The bucket rows are rebuilt as new FormulaDetailModel objects, so later
                    // edits to the current order's rows do not change these copied fields. The
                    // speed, drop, inch and tolerance values copied are the ones GetWorkOrder
                    // already derived, not raw database values.
                    queueWorkBatch.listBucketFormulas = new List<FormulaDetailModel>();
                    foreach (FormulaDetailModel formula in CurrentWorkOrder.listBucketFormulas)
                    {
                        FormulaDetailModel formula1 = formula;
                        FormulaDetailModel formulaDetailModel = new FormulaDetailModel();
                        formulaDetailModel.ActualValue = formula1.ActualValue;
                        formulaDetailModel.Batch = formula1.Batch;
                        formulaDetailModel.BU_Code = formula1.BU_Code;
                        formulaDetailModel.MaterialNo = formula1.MaterialNo;
                        formulaDetailModel.BucketNo = formula1.BucketNo;
                        formulaDetailModel.ConduitNo = formula1.ConduitNo;
                        formulaDetailModel.ConduitSerialNo = formula1.ConduitSerialNo;
                        formulaDetailModel.LineNo = formula1.LineNo;
                        formulaDetailModel.ScaleConduitNo = formula1.ScaleConduitNo;
                        formulaDetailModel.ScaleConduitSerialNo = formula1.ScaleConduitSerialNo;
                        formulaDetailModel.CurrentBatch = formula1.CurrentBatch;
                        formulaDetailModel.DenseRank = formula1.DenseRank;
                        formulaDetailModel.IsJump = formula1.IsJump;
                        formulaDetailModel.LineNo = formula1.LineNo;
                        formulaDetailModel.StartBatch = formula1.StartBatch;
                        formulaDetailModel.SetValue = formula1.SetValue;
                        formulaDetailModel.Speed1 = formula1.Speed1;
                        formulaDetailModel.Speed2 = formula1.Speed2;
                        formulaDetailModel.Speed3 = formula1.Speed3;
                        formulaDetailModel.Drop = formula1.Drop;
                        formulaDetailModel.Inch = formula1.Inch;
                        formulaDetailModel.Tolerance = formula1.Tolerance;
                        formulaDetailModel.UpperLimit = formula1.UpperLimit;
                        queueWorkBatch.listBucketFormulas.Add(formulaDetailModel);
                    }
                    // Out-of-bucket rows keep only the material, target and tolerance-band fields.
                    // A null source list yields an empty list rather than null.
                    queueWorkBatch.listOutBucketFormulas = new List<FormulaDetailModel>();
                    if (CurrentWorkOrder.listOutBucketFormulas != null)
                    {
                        foreach (FormulaDetailModel formula in CurrentWorkOrder.listOutBucketFormulas)
                        {
                            FormulaDetailModel formula1 = formula;
                            FormulaDetailModel formulaDetailModel = new FormulaDetailModel();
                            formulaDetailModel.ConduitNo = formula1.ConduitNo;
                            formulaDetailModel.MaterialNo = formula1.MaterialNo;
                            formulaDetailModel.MaterialName = formula1.MaterialName;
                            formulaDetailModel.SetValue = formula1.SetValue;
                            formulaDetailModel.OverproofUp = formula1.OverproofUp;
                            formulaDetailModel.OverproofDown = formula1.OverproofDown;
                            formulaDetailModel.Tolerance = formula1.Tolerance;
                            queueWorkBatch.listOutBucketFormulas.Add(formulaDetailModel);
                        }
                    }
                    // Logs the order number and current batch that were copied into the queue
                    // entry.
                    ArrayList arrayList1 = new ArrayList();
                    arrayList1.Add(string.Format("更新队列->工单:{0},批次:{1}", CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch));
                    Log.GetIns().WriteReadmeLog(arrayList1, Log.LogType.Application, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));
                }
                // Lets a subclass refresh its batch display before the whole queue is logged.
                OnS_RefreshWoBatchs();
                // Entries are numbered from Count down to 1 by position, so the batch enqueued
                // last gets 01, and Array.Reverse then puts it first. For a three-entry queue the
                // log reads 01, 02, 03 from newest to oldest. The barrel column is 1 when a batch
                // is empty-barrel or weighing, and the batch column shows FinishBatch.
                string[] array = QueueWorkBatchs.Select((woBatch, index) => string.Format("序号:{0:00},桶:{1},工单号:{2},批次:{3},当前批次:{4}", QueueWorkBatchs.Count - index, woBatch.isEmptyBarrel || woBatch.isWeighing ? 1 : 0, woBatch.WorkOrderNo, woBatch.FinishBatch, woBatch.CurrentBatch)).ToArray<string>();
                Array.Reverse(array);
                ArrayList arrayList = new ArrayList();
                foreach (string str in array)
                {
                    arrayList.Add(string.Format("队列数据=>{0}", str));
                }
                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.Application, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// Hook that both UpdateEndQueue overloads call after the batch update and before the queue
        /// is logged; empty here.
        /// </summary>
        protected virtual void OnS_RefreshWoBatchs()
        {
        }

        /// <summary>
        /// 实机部分
        /// </summary>
        /// <param name="queueWorkBatch"></param>
        /// <param name="NextMFlag"></param>
        /// <param name="NextFlag"></param>
        /// <param name="Update"></param>
        protected void UpdateEndQueue(WorkBatch queueWorkBatch, NextMeasuringEnum NextMFlag, NextInBarrelEnum NextFlag, bool Update)
        {
            // Same copy as the two-argument overload, but it sets NextInBarrelFlag from NextFlag.
            // With a loaded order, it can also post state 2 for that order, logs the update and
            // raises WorkOrderBatchChange. In every case it ends by passing the batch to
            // ONO_AddMSScaleSchedulingModelsIn.
            try
            {
                queueWorkBatch.NextInBarrelFlag = NextFlag;
                if (CurrentWorkOrder != null && CurrentWorkOrder.WorkOrderNo != "")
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
                    foreach (FormulaDetailModel formula in CurrentWorkOrder.listBucketFormulas)
                    {
                        FormulaDetailModel formula1 = formula;
                        FormulaDetailModel formulaDetailModel = new FormulaDetailModel();
                        formulaDetailModel.ActualValue = formula1.ActualValue;
                        formulaDetailModel.Batch = formula1.Batch;
                        formulaDetailModel.BU_Code = formula1.BU_Code;
                        formulaDetailModel.MaterialNo = formula1.MaterialNo;
                        formulaDetailModel.BucketNo = formula1.BucketNo;
                        formulaDetailModel.ConduitNo = formula1.ConduitNo;
                        formulaDetailModel.ConduitSerialNo = formula1.ConduitSerialNo;
                        formulaDetailModel.LineNo = formula1.LineNo;
                        formulaDetailModel.ScaleConduitNo = formula1.ScaleConduitNo;
                        formulaDetailModel.ScaleConduitSerialNo = formula1.ScaleConduitSerialNo;
                        formulaDetailModel.CurrentBatch = formula1.CurrentBatch;
                        formulaDetailModel.DenseRank = formula1.DenseRank;
                        formulaDetailModel.IsJump = formula1.IsJump;
                        formulaDetailModel.LineNo = formula1.LineNo;
                        formulaDetailModel.StartBatch = formula1.StartBatch;
                        formulaDetailModel.SetValue = formula1.SetValue;
                        formulaDetailModel.Speed1 = formula1.Speed1;
                        formulaDetailModel.Speed2 = formula1.Speed2;
                        formulaDetailModel.Speed3 = formula1.Speed3;
                        formulaDetailModel.Drop = formula1.Drop;
                        formulaDetailModel.Inch = formula1.Inch;
                        formulaDetailModel.Tolerance = formula1.Tolerance;
                        formulaDetailModel.UpperLimit = formula1.UpperLimit;
                        queueWorkBatch.listBucketFormulas.Add(formulaDetailModel);
                    }
              
                    // The out-bucket copy has its own try, so a failure there is logged and the
                    // state update, batch event and scheduling hook below still run.
                    try
                    {
                        queueWorkBatch.listOutBucketFormulas = new List<FormulaDetailModel>();
                        if (CurrentWorkOrder.listOutBucketFormulas != null)
                        {
                            foreach (FormulaDetailModel formula in CurrentWorkOrder.listOutBucketFormulas)
                            {
                                FormulaDetailModel formula1 = formula;
                                FormulaDetailModel formulaDetailModel = new FormulaDetailModel();
                                formulaDetailModel.ConduitNo = formula1.ConduitNo;
                                formulaDetailModel.MaterialNo = formula1.MaterialNo;
                                formulaDetailModel.MaterialName = formula1.MaterialName;
                                formulaDetailModel.SetValue = formula1.SetValue;
                                formulaDetailModel.OverproofUp = formula1.OverproofUp;
                                formulaDetailModel.OverproofDown = formula1.OverproofDown;
                                formulaDetailModel.Tolerance = formula1.Tolerance;
                                queueWorkBatch.listOutBucketFormulas.Add(formulaDetailModel);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
                    }
                    // With Update true, a background write of state 2 starts for this order; that
                    // worker's completion raises WorkOrderChange, possibly after this method has
                    // returned.
                    if (Update)
                    {
                        UpdateWorkOrderState(CurrentWorkOrder.WorkOrderNo, 2);
                    }
                    ArrayList arrayList1 = new ArrayList();
                    arrayList1.Add(string.Format("更新队列->工单:{0},批次:{1}", CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch));
                    Log.GetIns().WriteReadmeLog(arrayList1, Log.LogType.Application, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));
                    // Subscribers receive the order number and CurrentBatch after the queued batch
                    // already holds its copy.
                    if (WorkOrderBatchChange != null)
                    {
                        WorkOrderBatchChange(CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch);
                    }
                }
                OnS_RefreshWoBatchs();
                string[] array = QueueWorkBatchs.Select((woBatch, index) => string.Format("序号:{0:00},桶:{1},工单号:{2},批次:{3},当前批次:{4}", QueueWorkBatchs.Count - index, woBatch.isEmptyBarrel || woBatch.isWeighing ? 1 : 0, woBatch.WorkOrderNo, woBatch.FinishBatch, woBatch.CurrentBatch)).ToArray<string>();
                Array.Reverse(array);
                ArrayList arrayList = new ArrayList();
                foreach (string str in array)
                {
                    arrayList.Add(string.Format("队列数据=>{0}", str));
                }
                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.Application, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));
                // This call sits outside the loaded-order check, so it also runs when only the
                // flag was set.
                ONO_AddMSScaleSchedulingModelsIn(queueWorkBatch);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 更新工单进度
        /// </summary>
        /// <param name="strWorkOrderNO"></param>
        /// <param name="Batch"></param>
        /// <param name="isComplete"></param>
        /// <returns></returns>
        public bool UpdateWorkOrderBatch(string strWorkOrderNO, int Batch, bool isComplete)
        {
            // Returns true only when CurrentWorkOrder has the given number; its FinishBatch and
            // isComplete are then set. The newest queued batch gets the same values only if it
            // belongs to that order, and older queued batches are not touched. Any exception
            // yields false, even when CurrentWorkOrder was already changed before it.
            try
            {
                if (CurrentWorkOrder != null)
                {
                    if (CurrentWorkOrder.WorkOrderNo == strWorkOrderNO)
                    {
                        CurrentWorkOrder.FinishBatch = Batch;
                        CurrentWorkOrder.isComplete = isComplete;
                        WorkBatch workBatch = QueueWorkBatchs.LastOrDefault();
                        if (workBatch != null)
                        {
                            if (workBatch.WorkOrderNo == strWorkOrderNO)
                            {
                                workBatch.FinishBatch = Batch;
                                workBatch.isComplete = isComplete;
                            }
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 更新工单配方状态
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        public void UpdateWorkOrderParameter(string WorkOrderNo)
        {
            // Sets isUpdateFormula on the current order whenever that order has a non-empty
            // number, whatever number is passed in. A null CurrentWorkOrder throws and is logged.
            try
            {
                if (CurrentWorkOrder.WorkOrderNo != "")
                {
                    CurrentWorkOrder.isUpdateFormula = true;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }
     
        /// <summary>
        /// 工单完成打印条码处理逻护
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        protected void PrintBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {

            // Fills the printBarcode label template and prints once. The 2D layout applies when
            // CreateBarcode is on and the upper-cased factory code equals
            // Mtd.FactoryCode2DBarcode: a comma-joined payload is built from ordered fields.
            // Otherwise, text lines and 1D codes are filled. After printing, an error label
            // follows when any weighing record has a non-zero IsError. Nothing happens when the
            // setting is off or no printer is configured.
            try
            {
                if (systemSetting.PrintBarcode == false)
                {
                    return;
                }
                if (printBarcode != null)
                {
                    // The factory code is upper-cased before comparison, so a lower-case setting
                    // still selects the 2D layout. If either 2D list is missing or empty, no
                    // fields are filled, but the print call below still runs with the template as
                    // it was.
                    if (systemSetting.CreateBarcode && systemSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                    {
                        if (printBarcode.print2DCodeTypes != null && printBarcode.print2DCodes != null && printBarcode.print2DCodeTypes.Count > 0 && printBarcode.print2DCodes.Count > 0)
                        {
                            // Only the first row of the 2D query is read. A result with no rows
                            // throws here, and the catch skips both the print and the error label.
                            DataTable dataTable_1 = b_WeighingRecord.GetPrint2DBarcode(workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch);
                            DataRow dataRow = dataTable_1.Rows[0];
                            // Only valid field types are filled, sorted by Order. The same filter
                            // and sort build the payload below, so each field's position in the
                            // joined code follows Order.
                            foreach (PrintBarcode.Print2DCodeType print2DCodeType in (from ww in printBarcode.print2DCodeTypes
                                                                         where ww.ValidFlag
                                                                         orderby ww.Order
                                                                         select ww).ToList())
                            {
                                // Types that the switch does not list keep whatever Text they
                                // already had.
                                if (print2DCodeType.Type != null)
                                {
                                    switch (print2DCodeType.Type)
                                    {
                                        case "CompletionBarcode":
                                            print2DCodeType.Text = workOrderCompletionBarcodeModel.Barcode;
                                            break;
                                        case "ProductNo":
                                            print2DCodeType.Text = dataRow["ProductNo"].ToString();
                                            break;
                                        case "CusWorkOrderNo":
                                            print2DCodeType.Text = dataRow["CusWorkOrderNo"].ToString();
                                            break;
                                        case "WorkOrderNo":
                                            print2DCodeType.Text = workOrderCompletionBarcodeModel.WorkOrderNo;
                                            break;
                                        case "Batch":
                                            print2DCodeType.Text = workOrderCompletionBarcodeModel.Batch.ToString();
                                            break;
                                        case "FormulaCode":
                                            print2DCodeType.Text = workOrderCompletionBarcodeModel.ProductNo;
                                            break;
                                        case "FormulaName":
                                            print2DCodeType.Text = dataRow["FormulaName"].ToString();
                                            break;
                                        case "PartClass":
                                            print2DCodeType.Text = "2";
                                            break;
                                        case "WeighingWeight":
                                            // Sum of the record weights times 1000, with no unit
                                            // in the text. Records of 0.25 and 0.5 give "750", and
                                            // no records give "0".
                                            print2DCodeType.Text = ((workOrderCompletionBarcodeModel.listWeighingRecordModels != null ? workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum((WeighingRecordModel av) => (double)av.WeighingValue) : 0.0) * 1000.0).ToString();
                                            break;
                                        case "Unit":
                                            print2DCodeType.Text = "g";
                                            break;
                                        case "WeighingTime":
                                            // Both time fields use the Format string of their
                                            // template entry, so the date layout is set per label
                                            // field.
                                            print2DCodeType.Text = DateTime.Now.ToString(print2DCodeType.Format);
                                            break;
                                        case "ExDate":
                                            // Expiry is today plus CompletedBarcodeExDateAddDays
                                            // from the settings, formatted with the field's own
                                            // Format.
                                            print2DCodeType.Text = DateTime.Now.AddDays((double)systemSetting.CompletedBarcodeExDateAddDays).ToString(print2DCodeType.Format);
                                            break;
                                        case "MachineNo":
                                            print2DCodeType.Text = systemSetting.MachineID.ToString();
                                            break;
                                        case "Retain1":
                                            print2DCodeType.Text = string.Empty;
                                            break;
                                        case "Retain2":
                                            print2DCodeType.Text = string.Empty;
                                            break;
                                        case "Retain3":
                                            print2DCodeType.Text = string.Empty;
                                            break;
                                    }
                                }
                            }

                            // Every 2D code element gets the same payload: the Text of the valid
                            // fields in Order, joined with commas. Three valid fields with Texts
                            // A, B and 3 give "A,B,3".
                            printBarcode.print2DCodes.ForEach(delegate (PrintBarcode.Print2DCode b)
                            {
                                b.Code = string.Join(",", from barcode1 in printBarcode.print2DCodeTypes
                                                          where barcode1.ValidFlag
                                                          orderby barcode1.Order
                                                          select barcode1.Text);
                            });
                        }
                    }
                    else
                    {
                        // Text layout: each word whose Key matches a case gets a prefix and a
                        // value; other keys keep their previous Content.
                        if (printBarcode.printWords != null)
                        {
                            foreach (PrintBarcode.PrintWord printWord in printBarcode.printWords)
                            {
                                string contentText = printWord.Text;
                                // The word's Text is first used as an application resource key, so
                                // the label prefix follows the current language. If no resource
                                // matches, Text itself becomes the prefix.
                                string transValue = ((Application.Current.TryFindResource(contentText) == null) ? contentText : Application.Current.TryFindResource(contentText).ToString()) ?? string.Empty;

                                switch (printWord.Key)
                                {
                                    case "WorkCommand":
                                        printWord.Content = transValue + workOrderCompletionBarcodeModel.WorkOrderNo;
                                        break;
                                    case "Batch":
                                        printWord.Content = transValue + workOrderCompletionBarcodeModel.Batch;
                                        break;
                                    case "FormulaName":
                                        printWord.Content = transValue + workOrderCompletionBarcodeModel.ProductNo;
                                        break;
                                    case "MaterialPackageWeight":
                                        double weight = 0;
                                        // The in-bucket and outside totals are each scaled by 1000
                                        // and added, with a null list counting as 0. For example,
                                        // 0.25 in-bucket plus 0.5 outside prints "750 g" after the
                                        // prefix.
                                        weight = ((workOrderCompletionBarcodeModel.listWeighingRecordModels != null ? workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000 : 0) + (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels != null ? workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 1000 : 0));
                                        printWord.Content = transValue + weight + " g";
                                        break;
                                    case "MachineName":
                                        printWord.Content = transValue + systemSetting.MachineID;
                                        break;
                                    case "WeighingTime":
                                        printWord.Content = transValue + DateTime.Now.ToString(DateFormatConst.ShowLongDateTimeFormat);
                                        break;
                                    case "EffectiveTime":
                                        // The effective date is always seven days ahead and uses
                                        // the short date format, unlike the settings-driven expiry
                                        // in the 2D layout.
                                        printWord.Content = transValue + DateTime.Now.AddDays(7).ToString(DateFormatConst.ShowDateFormat);
                                        break;
                                    case "Barcode":
                                        if (systemSetting.CreateBarcode && systemSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                                        {
                                            printWord.Content = transValue + workOrderCompletionBarcodeModel.Barcode;
                                        }
                                        else
                                        {
                                            printWord.Content = string.Empty;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        //条码信息
                        if (printBarcode.printCodes != null)
                        {
                            // Every 1D code element receives the completion barcode string itself.
                            printBarcode.printCodes.ForEach(delegate (PrintBarcode.PrintCode b)
                            {
                                b.Code = workOrderCompletionBarcodeModel.Barcode;
                            });
                        }
                    }
                    // Prints whenever a printer exists and printing is on, including the 2D case
                    // where the field lists were empty.
                    printBarcode.TSCBarcodePrint();

                    if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                    {
                        // Any record with a non-zero IsError adds an error label.
                        // PrintErrorBarcode then selects which records to show by their PrintError
                        // value, not by IsError.
                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(err => err.IsError != 0).Count() > 0)
                        {
                            PrintErrorBarcode(workOrderCompletionBarcodeModel);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }
        /// <summary>
        /// 超差条码
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        private void PrintErrorBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            // Clears every text line, then fills the order number, the batch, one summary line for
            // the first record with PrintError 1, and a grid of the records with PrintError 2. The
            // grid uses keys Row{r}_{c}, four columns per row and five rows, filled in
            // ChannelNo_Sort order. At most 20 records appear; once row reaches 6, later records
            // are skipped.
            try
            {
                if (systemSetting.PrintBarcode == false)
                {
                    return;
                }
                if (printErrorBarcode != null)
                {
                    if (printErrorBarcode.printWords != null)
                    {
                        // Clearing first keeps text from a previous label off this one. It also
                        // means the label prints blank lines when there are no records.
                        printErrorBarcode.printWords.ForEach(c => c.Content = "");
                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                        {
                            PrintBarcode.PrintWord word;
                            string TransValuea = "";
                            word = printErrorBarcode.printWords.Where(name => name.Key == "WorkCommand").FirstOrDefault();
                            if (word != null)
                            {
                                // Unlike PrintBarcode, the prefix is the raw Text without a
                                // resource lookup.
                                TransValuea = word.Text;
                                word.Content = TransValuea + workOrderCompletionBarcodeModel.WorkOrderNo;
                            }
                            word = printErrorBarcode.printWords.Where(name => name.Key == "Batch").FirstOrDefault();
                            if (word != null)
                            {
                                TransValuea = word.Text;
                                word.Content = TransValuea + workOrderCompletionBarcodeModel.Batch;
                            }
                            word = printErrorBarcode.printWords.Where(name => name.Key == "RowError").FirstOrDefault();
                            if (word != null)
                            {
                                var weighingRecordModel1 = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(pe => pe.PrintError == 1).FirstOrDefault();
                                if (weighingRecordModel1 != null)
                                {
                                    // AlarmStation prefixes the scaled weight. A record of 0.5
                                    // prints AlarmStation followed by "500 g".
                                    word.Content = workOrderCompletionBarcodeModel.AlarmStation + (double)(weighingRecordModel1.WeighingValue * 1000) + " g";
                                }
                            }
                            int row = 1;
                            int column = 1;
                            // For example, PrintError-2 records sorted 3, 5, 7, 8, 9 land in
                            // Row1_1 to Row1_4 and then Row2_1. A key missing from the template
                            // leaves that cell unprinted, but the position still advances.
                            foreach (WeighingRecordModel weighingRecordModel in workOrderCompletionBarcodeModel.listWeighingRecordModels.OrderBy(cns => cns.ChannelNo_Sort))
                            {
                                if (weighingRecordModel.PrintError == 2)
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
                                                    word = printErrorBarcode.printWords.Where(name => name.Key == "Row" + row + "_" + column).FirstOrDefault();
                                                    if (word != null)
                                                    {
                                                        word.Content = "[" + weighingRecordModel.ChannelNo_Sort + "]" + (double)(weighingRecordModel.WeighingValue * 1000) + " g";
                                                    }
                                                    column++;
                                                    break;
                                                case 4:
                                                    word = printErrorBarcode.printWords.Where(name => name.Key == "Row" + row + "_" + column).FirstOrDefault();
                                                    if (word != null)
                                                    {
                                                        word.Content = "[" + weighingRecordModel.ChannelNo_Sort + "]" + (double)(weighingRecordModel.WeighingValue * 1000) + " g";
                                                    }
                                                    column = 1;
                                                    row++;
                                                    break;
                                            }
                                            break;

                                    }
                                }
                            }
                        }
                    }
                    // The error label prints even when printWords or the records are null, with
                    // whatever lines the template holds.
                    printErrorBarcode.TSCBarcodePrint();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 报警事件
        /// </summary>
        /// <param name="Alarm"></param>
        protected virtual void ONS_WriteAlarm(bool Alarm)
        {
        }

        /// <summary>
        /// 条码扫描实际使用
        /// </summary>
        /// <param name="BucketNO"></param>
        /// <param name="obj"></param>
        private void BarcodeScanning_TestBarcodeComplete(Int32 BucketNO, Object obj)
        {
            try
            {
                // Test scans report ScanOK false to the shared hook, so an override can tell them
                // apart from production scans.
                ONS_ScanBarcodeComplete(BucketNO, false);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }
        /// <summary>
        /// 条码扫描添加
        /// </summary>
        /// <param name="BucketNO"></param>
        /// <param name="obj"></param>
        private void BarcodeScanning_AddBarcodeComplete(Int32 BucketNO, Object obj)
        {
            try
            {
                ArrayList arrayList = new ArrayList();
                arrayList.Add("条码扫描完成 存量刷新");
                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.Application, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode));
                // A scan that adds stock only reloads the stock. false means the low-level alarm
                // is rewritten only if its state changed.
                GetMaterialStock(false);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }
        /// <summary>
        /// 条码扫描生产
        /// </summary>
        /// <param name="BucketNO"></param>
        /// <param name="obj"></param>
        private void BarcodeScanning_ScanBarcodeComplete(Int32 BucketNO, Object obj)
        {
            try
            {
                ArrayList arrayList = new ArrayList();
                arrayList.Add(string.Format("扫描完成写,桶号{0}", BucketNO));
                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.Application, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode));
                // isWeighing defaults to true. A non-null obj is parsed as a bool, and a failed
                // parse leaves it false, so null gives true, "True" gives true and any other text
                // gives false.
                bool isWeighing = true;
                if (obj != null)
                {
                    bool result = false;
                    //检测对象是否属于带有附加参数的
                    result = bool.TryParse(obj.ToString(), out isWeighing);
                }
                ONS_ScanBarcodeComplete(BucketNO, isWeighing);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        public void ManualQueryBarcode(string Data)
        {
            try
            {
                // Does nothing when fool-proofing was off at construction, because then no scanner
                // exists. Otherwise the text is handed to the scanner's receive handler with a
                // null sender, as if it had been received.
                if (BarcodeScanning != null)
                {
                    BarcodeScanning.netBarcode_DataReceived(null, Data);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }
        /// <summary>
        /// Receives the bucket number and whether the scan counts for production; empty in this
        /// class.
        /// </summary>
        protected virtual void ONS_ScanBarcodeComplete(Int32 BucketNO, bool ScanOK)
        {
        }
        /// <summary>
        /// 下载配方
        /// </summary>
        /// <returns></returns>
        protected bool GetWorkOrder()
        {
            // Rebuilds CurrentWorkOrder from the first group of the work order query. Bucket
            // formulas are produced once per conduit in listConduitModels and filled from the
            // matching row, and out-of-bucket rows are chosen by conduit number depending on
            // MSBucket. Returns false when the query gives no table or no rows, or on any
            // exception.
            bool Result = false;
            try
            {
                // Dispose runs before the query, so it also runs when the load then fails and
                // false is returned.
                CurrentWorkOrder.Dispose();
                var ds = b_WorkOrder.GetWorkOrder(0);
                if (ds != null && ds.Tables.Count > 0)
                {
                    List<FormulaDetailModel> formulaDetailModels = chFormulaDetailModel.ConvertToList(ds.Tables[0]);
                    // Rows are grouped by value on order, product, formula, batch, jump flag,
                    // rank, current batch and business code. Rows that differ in any of these form
                    // separate groups, and only the first group in row order is loaded.
                    var Formulas = formulaDetailModels.GroupBy(w => new { w.WorkOrderNo, w.ProductNo, w.FormulaNo, w.Batch, w.IsJump, w.DenseRank, w.CurrentBatch, w.BU_Code }).ToList();
                    if (Formulas.Count > 0)
                    {
                        CurrentWorkOrder.BU_Code = Formulas.FirstOrDefault().Key.BU_Code;
                        CurrentWorkOrder.CurrentBatch = Formulas.FirstOrDefault().Key.CurrentBatch;
                        CurrentWorkOrder.Batch = Formulas.FirstOrDefault().Key.Batch;
                        // FinishBatch starts equal to the total Batch and isComplete starts true;
                        // UpdateWorkOrderBatch later overwrites both as batches finish.
                        CurrentWorkOrder.FinishBatch = Formulas.FirstOrDefault().Key.Batch;
                        CurrentWorkOrder.isComplete = true;
                        CurrentWorkOrder.ProductNo = Formulas.FirstOrDefault().Key.ProductNo;
                        // StartBatch records the batch the order was loaded at, taken from
                        // CurrentBatch.
                        CurrentWorkOrder.StartBatch = Formulas.FirstOrDefault().Key.CurrentBatch;
                        CurrentWorkOrder.WorkOrderNo = Formulas.FirstOrDefault().Key.WorkOrderNo;
                        CurrentWorkOrder.FormulaNo = Formulas.FirstOrDefault().Key.FormulaNo;
                        CurrentWorkOrder.IsJump = Formulas.FirstOrDefault().Key.IsJump;
                        // The order begins in the wait-for-formula-download state, and its row
                        // lists are replaced rather than appended to.
                        CurrentWorkOrder.WorkOrderMeasuring = WorkOrderMeasuring.WaitDownLoadFormula;
                        CurrentWorkOrder.listBucketFormulas = new List<FormulaDetailModel>();
                        CurrentWorkOrder.listOutBucketFormulas = new List<FormulaDetailModel>();
                  

                        // One row per conduit keeps the list aligned with the conduit layout. A
                        // conduit with no matching formula row keeps the defaults of a new
                        // FormulaDetailModel.
                        foreach (ConduitModel item in listConduitModels)
                        {
                            FormulaDetailModel ConduitFormulaDetailModel = new FormulaDetailModel();
                            ConduitFormulaDetailModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                            ConduitFormulaDetailModel.FormulaNo = CurrentWorkOrder.FormulaNo;
                            ConduitFormulaDetailModel.ProductNo = CurrentWorkOrder.ProductNo;
                            ConduitFormulaDetailModel.ConduitNo = item.ConduitNo;
                            ConduitFormulaDetailModel.ConduitSerialNo = item.ConduitSerialNo;
                            ConduitFormulaDetailModel.LineNo = item.LineNo;
                            ConduitFormulaDetailModel.ScaleConduitNo = item.ScaleConduitNo;
                            ConduitFormulaDetailModel.ScaleConduitSerialNo = item.ScaleConduitSerialNo;

                            // The first row with the same ConduitNo wins because of the break.
                            foreach (FormulaDetailModel item1 in Formulas.FirstOrDefault().ToList<FormulaDetailModel>())
                            {
                                if (item.ConduitNo == item1.ConduitNo)
                                {
                                    ConduitFormulaDetailModel.ActualValue = item1.ActualValue;
                                    ConduitFormulaDetailModel.Batch = item1.Batch;
                                    ConduitFormulaDetailModel.BU_Code = item1.BU_Code;
                                    ConduitFormulaDetailModel.BucketNo = item1.BucketNo;
                                    ConduitFormulaDetailModel.CurrentBatch = item1.CurrentBatch;
                                    ConduitFormulaDetailModel.DenseRank = item1.DenseRank;
                                    ConduitFormulaDetailModel.IsJump = item1.IsJump;
                                    ConduitFormulaDetailModel.MaterialNo = item1.MaterialNo;
                                    ConduitFormulaDetailModel.StartBatch = item1.StartBatch;
                                    ConduitFormulaDetailModel.SetValue = item1.SetValue;
                                    ConduitFormulaDetailModel.Speed1 = item1.Speed1;
                                    // Speed2, Speed3 and Inch are stored as SetValue minus the
                                    // database value, floored at 0. SetValue 10 with Speed2 2
                                    // gives 8, and Speed2 12 gives 0. UpperLimit is SetValue plus
                                    // Tolerance, so 10 and 0.5 give 10.5, while Speed1 and Drop
                                    // are copied unchanged.
                                    ConduitFormulaDetailModel.Speed2 = item1.SetValue - item1.Speed2 > 0 ? item1.SetValue - item1.Speed2 : 0;
                                    ConduitFormulaDetailModel.Speed3 = item1.SetValue - item1.Speed3 > 0 ? item1.SetValue - item1.Speed3 : 0;
                                    ConduitFormulaDetailModel.Inch = item1.SetValue - item1.Inch > 0 ? item1.SetValue - item1.Inch : 0;
                                    ConduitFormulaDetailModel.Drop = item1.Drop;
                                    ConduitFormulaDetailModel.Tolerance = item1.Tolerance;
                                    ConduitFormulaDetailModel.UpperLimit = item1.SetValue + item1.Tolerance;
                                    break;
                                }
                            }
                            CurrentWorkOrder.listBucketFormulas.Add(ConduitFormulaDetailModel);
                        }
                        List<FormulaDetailModel> listDatas = new List<FormulaDetailModel>();
                        // MSBucket decides which rows count as out-of-bucket. When it is on, these
                        // are rows whose conduit starts with "MT."; when it is off, rows with an
                        // empty or null conduit.
                        if (systemSetting.MSBucket)
                        {
                            listDatas = Formulas.FirstOrDefault().ToList().Where(cn => (cn.ConduitNo != "" && cn.ConduitNo != null && cn.ConduitNo.StartsWith("MT."))).ToList();
                        }
                        else
                        {
                            listDatas = Formulas.FirstOrDefault().ToList().Where(cn => (cn.ConduitNo == "" || cn.ConduitNo == null)).ToList();
                        }
                        foreach (FormulaDetailModel item in listDatas)
                        {
                            FormulaDetailModel ConduitFormulaDetailModel = new FormulaDetailModel();
                            ConduitFormulaDetailModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                            ConduitFormulaDetailModel.FormulaNo = CurrentWorkOrder.FormulaNo;
                            ConduitFormulaDetailModel.Batch = item.Batch;
                            ConduitFormulaDetailModel.ConduitNo = item.ConduitNo;
                            ConduitFormulaDetailModel.CurrentBatch = item.CurrentBatch;
                            ConduitFormulaDetailModel.MaterialNo = item.MaterialNo;
                            ConduitFormulaDetailModel.MaterialName = item.MaterialName;
                            ConduitFormulaDetailModel.SetValue = item.SetValue;
                            ConduitFormulaDetailModel.Tolerance = item.Tolerance;
                            // The overproof band is SetValue plus and minus Tolerance; target 20
                            // with tolerance 1 gives 21 and 19.
                            ConduitFormulaDetailModel.OverproofUp = item.SetValue + item.Tolerance;
                            ConduitFormulaDetailModel.OverproofDown = item.SetValue - item.Tolerance;
                            // Each out-of-bucket row starts as not measured.
                            ConduitFormulaDetailModel.MaterialMeteringState = MaterialMeteringStateEnum.NotMeasured;
                            CurrentWorkOrder.listOutBucketFormulas.Add(ConduitFormulaDetailModel);
                        }
                        Result = true;
                    }
                    else
                    {
                        Result = false;
                    }
                }
                else
                {
                    Result = false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 修改配方
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <returns></returns>
        protected bool UpdateFormulaDetail(string WorkOrderNo)
        {
            // Refreshes the derived parameters of the loaded order's bucket rows from the update
            // query, matching ChannelNo to ConduitNo. SetValue is kept, so GetWorkOrder's
            // subtract-and-floor rule applies to the new raw values. Returns true only if a table
            // came back and WorkOrderNo is the current order. A parse failure returns false after
            // any earlier rows were already changed.
            bool Result = false;
            try
            {
                var ds = b_WorkOrder.GetWorkOrderUpdateParameter(WorkOrderNo, null);

                if (ds != null && ds.Tables.Count > 0)
                {
                    if (CurrentWorkOrder != null && CurrentWorkOrder.WorkOrderNo == WorkOrderNo)
                    {
                        foreach (FormulaDetailModel item1 in CurrentWorkOrder.listBucketFormulas)
                        {
                            // Every matching row is applied without a break, so among duplicate
                            // ChannelNo rows the last one wins.
                            foreach (DataRow item in ds.Tables[0].Rows)
                            {
                                if (item1.ConduitNo == item["ChannelNo"].ToString())
                                {
                                    // Raw values are parsed with decimal.Parse under the current
                                    // culture. SetValue 10 with a new Speed3 of 3 gives 7, and
                                    // Speed3 15 gives 0.
                                    item1.Speed2 = item1.SetValue - decimal.Parse(item["Speed2"].ToString()) > 0 ? item1.SetValue - decimal.Parse(item["Speed2"].ToString()) : 0;
                                    item1.Speed3 = item1.SetValue - decimal.Parse(item["Speed3"].ToString()) > 0 ? item1.SetValue - decimal.Parse(item["Speed3"].ToString()) : 0;
                                    item1.Drop = decimal.Parse(item["Drop"].ToString());
                                    item1.Inch = item1.SetValue - decimal.Parse(item["Inch"].ToString()) > 0 ? item1.SetValue - decimal.Parse(item["Inch"].ToString()) : 0;
                                    item1.Tolerance = decimal.Parse(item["Tolerance"].ToString());
                                    item1.UpperLimit = item1.SetValue + decimal.Parse(item["Tolerance"].ToString());
                                }
                            }
                        }
                        Result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// 清料状态
        /// </summary>
        /// <param name="strWorkOrderNo"></param>
        /// <param name="OrderState"></param>
        protected void UpdateWorkOrderState(string strWorkOrderNo, int OrderState)
        {
            // Writes the state on a background worker and raises WorkOrderChange from the
            // completion handler. BackgroundWorker runs that handler on the starting thread when
            // that thread has a synchronization context, such as the WPF dispatcher. The event
            // fires even if the write failed, because the DoWork catch keeps the error from
            // reaching completion.
            try
            {
                BackgroundWorker backgroundWorker_OnSUpdateWorkOrderState = new BackgroundWorker();
                backgroundWorker_OnSUpdateWorkOrderState.DoWork += new System.ComponentModel.DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                {
                    try
                    {
                        b_WorkOrder.UpdateWorkOrderState(strWorkOrderNo, OrderState);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Procudec);
                    }
                });
                backgroundWorker_OnSUpdateWorkOrderState.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                {
                    if (WorkOrderChange != null)
                    {
                        WorkOrderChange(strWorkOrderNo);
                    }
                    // The worker disposes itself once its completion work is done.
                    backgroundWorker_OnSUpdateWorkOrderState.Dispose();
                };
                backgroundWorker_OnSUpdateWorkOrderState.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 称配码
        /// </summary>
        protected void AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch StartQueueWorkBatch)
        {
            // Saves the weighing record in the background. Completion may close out the batch's
            // work order and print the label. State is written only when FinishBatch is not
            // greater than CurrentBatch: 3 if the batch is complete or FinishBatch has reached
            // Batch, otherwise 1. FinishBatch 5, CurrentBatch 5, Batch 10 and isComplete false
            // give 1; FinishBatch 10, CurrentBatch 10, Batch 10 give 3.
            try
            {
                RunWorkerCompletedEventHandler RunWorkerCompletedEventHandler = null;
                using (BackgroundWorker backgroundWorker_OnL_CompleteBarcode = new BackgroundWorker())
                {
                    backgroundWorker_OnL_CompleteBarcode.DoWork += new System.ComponentModel.DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            // The completion steps below run whether or not this save succeeds.
                            bool Result = b_WeighingRecord.AddWeighingRecord(workOrderCompletionBarcodeModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Procudec);
                        }
                    });
                    backgroundWorker_OnL_CompleteBarcode.RunWorkerCompleted += RunWorkerCompletedEventHandler = (object send, RunWorkerCompletedEventArgs args) =>
                    {
                        try
                        {
                            if (StartQueueWorkBatch != null)
                            {
                                if (!(StartQueueWorkBatch.FinishBatch > StartQueueWorkBatch.CurrentBatch))
                                {
                                    UpdateWorkOrderState(StartQueueWorkBatch.WorkOrderNo, StartQueueWorkBatch.isComplete ? 3 : (StartQueueWorkBatch.FinishBatch >= StartQueueWorkBatch.Batch) ? 3 : 1);
                                }
                            }
                            // Labels print only in auto mode with PrintBarcode on; PrintBarcode
                            // checks the same setting again itself.
                            if (MachineRealTime.Auto)
                            {
                                if (systemSetting.PrintBarcode)
                                {
                                    PrintBarcode(workOrderCompletionBarcodeModel);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Procudec);
                        }
                        backgroundWorker_OnL_CompleteBarcode.Dispose();
                    };
                    backgroundWorker_OnL_CompleteBarcode.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 称码实时渲染
        /// </summary>
        /// <param name="weighingRecordModel"></param>
        protected void AddRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            // Writes a real-time weighing record in the background. Once it is done, stock is
            // reloaded so tank readouts and the low-level alarm follow the write.
            try
            {
                BackgroundWorker backgroundWorker_OnL_CompleteBarcode = new BackgroundWorker();
                backgroundWorker_OnL_CompleteBarcode.DoWork += new System.ComponentModel.DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                {
                    try
                    {
                        b_WeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Procudec);
                    }
                });
                backgroundWorker_OnL_CompleteBarcode.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                {
                    // false here means the alarm is rewritten only if the low-level state changed.
                    GetMaterialStock(false);
                    backgroundWorker_OnL_CompleteBarcode.Dispose();
                });
                backgroundWorker_OnL_CompleteBarcode.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 任务条数记录到过程数据库中
        /// </summary>
        /// <param name="ListWorkOrderElmeRenModels"></param>
        protected void AddWorkOrderElmeRenModels(List<WorkOrderElmeRenModel> ListWorkOrderElmeRenModels)
        {
            // Writes the flow record list in the background. There is no completion work beyond
            // disposal, and errors are only logged.
            try
            {
                BackgroundWorker backgroundWorker_AddWorkOrderElmeRenModels = new BackgroundWorker();
                backgroundWorker_AddWorkOrderElmeRenModels.DoWork += new System.ComponentModel.DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                {
                    try
                    {
                        b_Flow.AddWorkOrderElmeRenModels(ListWorkOrderElmeRenModels);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Procudec);

                    }
                });
                backgroundWorker_AddWorkOrderElmeRenModels.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                {
                    backgroundWorker_AddWorkOrderElmeRenModels.Dispose();
                });
                backgroundWorker_AddWorkOrderElmeRenModels.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 获取原料库存
        /// </summary>
        public void GetMaterialStock(bool isInitLoad = false)
        {
            // Reads bucket quantities and maps each row by reflection to a TankNotify property of
            // TanksRealTime, named TankNotify_ plus BucketNo with dots replaced by underscores; a
            // value like 1.2 looks for TankNotify_1_2. Only tanks numbered up to ScaleNum times
            // EachScaleBucketNum get stock and low-level updates. The alarm write is then chosen
            // from the initial-load flag and fool-proofing.
            try
            {
                using (BackgroundWorker backgroundWorker_OnSGetMaterialStock = new BackgroundWorker())
                {
                    backgroundWorker_OnSGetMaterialStock.DoWork += new System.ComponentModel.DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            var ds = bmb.GetBucketsQty();
                            bool lowLevel = false;
                            // If the query yields no table, the exception is logged and neither
                            // the stock nor the alarm is touched.
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                Type type = TanksRealTime.GetType();
                                PropertyInfo[] properties = type.GetProperties();
                                var tank = properties.FirstOrDefault(x => x.Name == string.Format("TankNotify_{0}", row["BucketNo"].ToString().Replace('.', '_')));
                                // Rows without a matching property, or whose property is not of
                                // type TankNotify, are skipped.
                                if (tank != null && tank.PropertyType.Name == "TankNotify")
                                {
                                   
                                    object tankObject = tank.GetValue(TanksRealTime, null);
                                    TankNotify tankNotify = (TankNotify)tankObject;
                                    // With 2 scales of 12 buckets each, tanks numbered up to 24
                                    // are updated and higher ones are skipped.
                                    if (tankNotify.BucketNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                    {
                                        // Stock is shown with thousand separators and no decimals.
                                        // A tank is low when its quantity is below
                                        // BucketLowGaugeValue, and lowLevel ORs this over all
                                        // updated tanks.
                                        tankNotify.BucketNoStock = string.Format("{0:N0}", double.Parse(row["Qty"].ToString()));
                                        tankNotify.LowLevel = systemSetting.BucketLowGaugeValue > double.Parse(row["Qty"].ToString());
                                        lowLevel = lowLevel || tankNotify.LowLevel;
                                    }
                                }
                            }
                            // With fool-proofing on, the combined low-level state is written on
                            // initial load, or later only when it differs from Alarm.PCAlarm. With
                            // it off, false is written on initial load, or later only to clear a
                            // raised PCAlarm. ONS_WriteAlarm is called from the worker thread.
                            if (systemSetting.FoolProofing)
                            {
                                if (isInitLoad)
                                {
                                    ONS_WriteAlarm(lowLevel);
                                }
                                else
                                {
                                    if (Alarm.PCAlarm != lowLevel)
                                    {
                                        ONS_WriteAlarm(lowLevel);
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
                                    if (Alarm.PCAlarm)
                                    {
                                        ONS_WriteAlarm(false);

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Procudec);

                        }
                    });
                    backgroundWorker_OnSGetMaterialStock.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                    {
                        backgroundWorker_OnSGetMaterialStock.Dispose();
                    });
                    backgroundWorker_OnSGetMaterialStock.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 获取料桶与速度参数对应关系
        /// </summary>
        public void GetMaterialTank()
        {
            // Loads the material number and motor and speed parameters of each bucket for this
            // MachineID, using the same TankNotify_ reflection lookup as GetMaterialStock but
            // without the bucket-range limit.
            try
            {
                BackgroundWorker backgroundWorker_OnSGetMaterialStock = new BackgroundWorker();
                backgroundWorker_OnSGetMaterialStock.DoWork += new System.ComponentModel.DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                {
                    try
                    {
                        var ds = bmb.GetMaterialBuckets(systemSetting.MachineID);
                        // Values are parsed from their string form. A null or non-numeric column
                        // throws, and the catch ends the loop, so later tanks keep their old
                        // parameters.
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            Type type = TanksRealTime.GetType();
                            PropertyInfo[] properties = type.GetProperties();
                            var tank = properties.FirstOrDefault(x => x.Name == string.Format("TankNotify_{0}", row["BucketNo"].ToString().Replace('.', '_')));
                            if (tank != null && tank.PropertyType.Name == "TankNotify")
                            {
                                object tankObject = tank.GetValue(TanksRealTime, null);
                                TankNotify tankNotify = (TankNotify)tankObject;
                                // A DBNull PartNo becomes an empty material number; the other
                                // columns have no such fallback.
                                tankNotify.MaterialNo = row["PartNo"] == DBNull.Value ? "" : row["PartNo"].ToString();
                                tankNotify.BigMotorAngle = decimal.Parse(row["BigMotorAngle"].ToString());
                                tankNotify.BigMotorRPM = int.Parse(row["BigMotorRPM"].ToString());
                                tankNotify.BigMotorHighFreouency = int.Parse(row["BigMotorHighFreouency"].ToString());
                                tankNotify.BigMotorLowFreouency = int.Parse(row["BigMotorLowFreouency"].ToString());
                                tankNotify.BigMotorReductionRatio = int.Parse(row["BigMotorReductionRatio"].ToString());
                                tankNotify.SmallMotorRPM = int.Parse(row["SmallMotorRPM"].ToString());
                                tankNotify.SmallMotorFreouency = int.Parse(row["SmallMotorFreouency"].ToString());
                                tankNotify.SmallMotorReductionRatio = int.Parse(row["SmallMotorReductionRatio"].ToString());
                                tankNotify.FirstSpeed = decimal.Parse(row["FirstSpeed"].ToString());
                                tankNotify.SecondSpeed = decimal.Parse(row["SecondSpeed"].ToString());
                                tankNotify.ThirdSpeed = decimal.Parse(row["ThirdSpeed"].ToString());
                                tankNotify.InchingSpeed = decimal.Parse(row["InchingSpeed"].ToString());
                                tankNotify.FirstAngle = decimal.Parse(row["FirstAngle"].ToString());
                                tankNotify.SecondAngle = decimal.Parse(row["SecondAngle"].ToString());
                                tankNotify.ThirdAngle = decimal.Parse(row["ThirdAngle"].ToString());
                                tankNotify.SecondTime = decimal.Parse(row["SecondTime"].ToString());
                                tankNotify.ThirdTime = decimal.Parse(row["ThirdTime"].ToString());
                                tankNotify.InchingTime = decimal.Parse(row["InchingTime"].ToString());
                                tankNotify.FirstInertia = decimal.Parse(row["FirstInertia"].ToString());
                                tankNotify.InchingInertia = decimal.Parse(row["InchingInertia"].ToString());
                                tankNotify.SecondInertia = decimal.Parse(row["SecondInertia"].ToString());
                                tankNotify.ThirdInertia = decimal.Parse(row["ThirdInertia"].ToString());
                                tankNotify.IntelligentFlag = bool.Parse(row["IntelligentFlag"].ToString());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);

                    }
                });
                backgroundWorker_OnSGetMaterialStock.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                {
                    backgroundWorker_OnSGetMaterialStock.Dispose();
                });
                backgroundWorker_OnSGetMaterialStock.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 报警写入数据库
        /// </summary>
        protected void AddAlarm(AlarmEnum AlarmType, Int32 BucketNo, Int32 ScaleNo, bool AlarmFlag, string AlarmNo, Object obj)
        {
            // Stores the alarm code as the enum's integer value and AlarmNo as the message. When
            // obj is a WorkBatch, its order number and current batch are attached. Any other
            // non-null obj fails the cast, which is logged, and the alarm is still saved with an
            // empty order and batch 0.
            try
            {
                using (BackgroundWorker backgroundWorker_OnSAddAlarm = new BackgroundWorker())
                {
                    backgroundWorker_OnSAddAlarm.DoWork += new System.ComponentModel.DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            AlarmModel alarmModel = new AlarmModel();
                            alarmModel.AlarmCode = ((int)AlarmType).ToString();
                            alarmModel.AlarmMsg = AlarmNo;
                            alarmModel.WorkOrderNo = "";
                            alarmModel.Batch = 0;
                            if (obj != null)
                            {
                                try
                                {
                                    WorkBatch woBatch = (WorkBatch)obj;
                                    alarmModel.WorkOrderNo = woBatch.WorkOrderNo;
                                    alarmModel.Batch = woBatch.CurrentBatch;
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
                                }
                            }
                            b_alarm.AddAlarm(alarmModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Procudec);
                        }
                    });
                    backgroundWorker_OnSAddAlarm.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                    {
                        backgroundWorker_OnSAddAlarm.Dispose();
                    });
                    backgroundWorker_OnSAddAlarm.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 寸动
        /// </summary>
        /// <param name="InchFlowHistoryModel"></param>
        protected void AddInchHistoryModel(InchFlowHistoryModel InchFlowHistoryModel)
        {
            // Runs on the caller's thread, unlike the other record writers, so the caller waits
            // for the database.
            try
            {
                BFlow.AddInchFlowHistory(InchFlowHistoryModel);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }
        /// <summary>
        /// 工单称取进度
        /// </summary>
        /// <param name="StartQueueWorkBatch"></param>
        protected void AddWorkOrderPercent(WorkBatch StartQueueWorkBatch)
        {
            // Builds the progress row on the calling thread before the worker starts. IsStatistics
            // is false when the batch has a MeasuringSurplus or ScaleWeightChecking alarm, and
            // true otherwise, including when the alarm list is null or empty. After the write,
            // GetWorkOrderPercent refreshes the readouts from the completion handler.
            try
            {
                using (BackgroundWorker backgroundWorker_OnSAddWorkOrderPercent = new BackgroundWorker())
                {
                    var workorderP = new WorkOrderPercentModel();
                    workorderP.WorkOrderNo = StartQueueWorkBatch.WorkOrderNo;
                    workorderP.Batch = StartQueueWorkBatch.CurrentBatch;
                    workorderP.IsValid = true;
                    if (StartQueueWorkBatch.AlarmType != null && StartQueueWorkBatch.AlarmType.Count > 0)
                    {
                        //含超偏差的不计算在内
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

                    backgroundWorker_OnSAddWorkOrderPercent.DoWork += new System.ComponentModel.DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            bool bool_P = b_WeighingRecord.AddWorkOrderPercent(workorderP);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Procudec);
                        }
                    });
                    backgroundWorker_OnSAddWorkOrderPercent.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                    {
                        // Progress is queried again only after this write has been attempted, so
                        // the new row can be counted.
                        GetWorkOrderPercent(workorderP);
                        backgroundWorker_OnSAddWorkOrderPercent.Dispose();
                    });
                    backgroundWorker_OnSAddWorkOrderPercent.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 获取生产进度
        /// </summary>
        private void GetWorkOrderPercent(WorkOrderPercentModel workorderP)
        {
            // Progress is the share of rows with IsValid 1 among all rows: 3 rows with IsValid 0
            // and 9 with 1 give 9 / 12 = 0.75, a fraction rather than a percentage. Speed is the
            // average diffSecond.
            try
            {
                // RunningTime, restamped by OnL_SystemRunComplete, is passed to both queries as
                // CreateTime.
                workorderP.CreateTime = MachineRealTime.RunningTime;
                var ds = b_WeighingRecord.GetWorkOrderPercent(workorderP);
                int WorkOrderPercent;
                int WorkOrderPercentSum;
                if (ds != null && ds.Tables.Count > 0)
                {
                    WorkOrderPercent = int.Parse(ds.Tables[0].Compute("count(Batch)", string.Format("IsValid={0}", (int)0)).ToString());
                    WorkOrderPercentSum = int.Parse(ds.Tables[0].Compute("count(Batch)", string.Format("IsValid={0}", (int)1)).ToString());
                    MachineRealTime.WorkOrderPercent = (decimal)WorkOrderPercentSum / (WorkOrderPercent + WorkOrderPercentSum);
                }
                var ds2 = b_WeighingRecord.GetWorkOrderSpeed(workorderP);
                if (ds2 != null && ds2.Tables.Count > 0)
                {
                    if (ds2.Tables[0].Rows.Count > 0)
                    {
                        // With 20 rows or fewer all rows are averaged; beyond that, rows with
                        // DiffDenseRank at either end are left out.
                        if (ds2.Tables[0].Rows.Count <= 20)
                        {
                            MachineRealTime.MachineSpeed = decimal.Parse(ds2.Tables[0].Compute("avg(diffSecond)", "true").ToString());
                        }
                        else
                        {
                            // With 30 rows, the filter keeps DiffDenseRank 6 to 24, because both
                            // bounds are exclusive.
                            MachineRealTime.MachineSpeed = decimal.Parse(ds2.Tables[0].Compute("avg(diffSecond)", string.Format("DiffDenseRank>{0} and DiffDenseRank<{1} ", 5, ds2.Tables[0].Rows.Count - 5)).ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 系统启动
        /// </summary>
        /// <returns></returns>
        public bool ONSystemRun()
        {
            // When OnLineManualScaleType is 2 or more, WorkOrderStartCheck must pass first (the
            // base check returns true). GetWorkOrder must then load an order before OnS_SystemRun
            // starts. Returns false if either step fails; exceptions from the hooks are not caught
            // here.
            bool Result = false;
            if (systemSetting.OnLineManualScaleType >= 2)
            {
                if (WorkOrderStartCheck())
                {
                    if (GetWorkOrder())
                    {
                        OnS_SystemRun();
                        Result = true;
                    }
                }
            }
            else
            {
                if (GetWorkOrder())
                {
                    OnS_SystemRun();
                    Result = true;
                }
            }
            return Result;
        }

        /// <summary>
        /// 显示手动下料
        /// </summary>
        public void ONShowManual()
        {
            // Creates a new manual dialog on each call, wires its actions to the handlers below
            // and shows it with ShowDialog. The field keeps the instance, so
            // GetCheckRealScaleValue, ON_ManualFormulaDetail and the reset handler go on using it.
            try
            {
                ManualScale = new MMScale(MachineRealTime, WoBatchsRealTime, TanksRealTime, systemSetting);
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
                ManualScale.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 系统AM
        /// </summary>
        /// <param name="AM"></param>
        public virtual void ONS_SystemAM(bool AM)
        {
        }

        /// <summary>
        /// 系统暂停
        /// </summary>
        /// <param name="Pause"></param>
        public virtual void ONS_Pause(bool Pause)
        {
        }

        /// <summary>
        /// 系统重启
        /// </summary>
        public virtual void OnS_SystemRestart()
        {
        }

        /// <summary>
        /// 切换语言
        /// </summary>
        public void ONL_ChangeLanguage()
        {
            try
            {
                // Only the alarm texts are refreshed on a language change.
                if (Alarm != null)
                {
                    Alarm.AlarmChange();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// Hook with an empty body in this class.
        /// </summary>
        protected virtual void OnS_SystemRestartComplete()
        {

        }

        /// <summary>
        /// 控制器初始化复合完成
        /// </summary>
        protected virtual void ONS_ControlResetComplete()
        {
            // After the controller reset, the current order is disposed, per-batch data is
            // reloaded through the hook, and an open manual dialog is told to reset.
            try
            {
                CurrentWorkOrder.Dispose();
                OnS_InitLoadTanksWoBatch();
                if(ManualScale!= null)
                {
                    ManualScale.PCRest();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 模块化添加 lineNO
        /// </summary>
        /// <param name="LineNo"></param>
        protected virtual void ONS_ResetInLoadComplete(Int32 LineNo)
        {
            // Marks this line's entry complete under the lock, then calls OnS_SystemRestart when
            // no entry is left incomplete. An unknown line marks nothing but still runs the check,
            // so once all lines are complete every further call restarts again, and an empty list
            // restarts on the first call.
            try
            {
                lock (LockResetLoad)
                {
                    var reset1 = listResets.Where(t => t.LineNo == LineNo).FirstOrDefault();
                    if (reset1 != null)
                    {
                        reset1.IsComplete = true;
                    }
                    if (listResets.Where(iw => !iw.IsComplete).Count() == 0)
                    {
                        OnS_SystemRestart();
                    }

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// Lock that makes the mark-and-check in ONS_ResetInLoadComplete run for one line at a
        /// time.
        /// </summary>
        object LockResetLoad = new object();

        /// <summary>
        /// 手动称量开始前
        /// </summary>
        /// <param name="obj"></param>
        private void ManualScale_FormulaToChoose(object obj)
        {
            try
            {
                ArrayList arrayList = new ArrayList();
                arrayList.Add("选择计量桶配方");
                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.Application, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));
                // Forwards the formula choice to subscribers with a null argument; the dialog's
                // own argument is not passed on.
                if (FormualToChoose != null)
                {
                    FormualToChoose(null);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 手动写流量
        /// </summary>
        /// <param name="dicValue"></param>
        private void ManualScale_WriteMM(Dictionary<int, int> dicValue)
        {
            // Passes the dialog's flow values straight to the overridable writer.
            ONS_ManualFlowWrite(dicValue);
        }

        /// <summary>
        /// 手动写流量
        /// </summary>
        /// <param name="dicValue"></param>
        protected virtual void ManualScale_WriteCalibration(Dictionary<int, double> dicValue)
        {

        }

        /// <summary>
        /// 手动称量开始前
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        private void winManualMode_MeasurementStart(FormulaDetailModel FormulaDetailModel)
        {
            ONS_ManualSignalWrite(FormulaDetailModel.LineNo, true, ManualMeasuringSignal.StartTheManualMeasurement);
        }

        /// <summary>
        /// 调用秤配码
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="ScaleValue"></param>
        protected void GetCheckRealScaleValue(Int32 ScaleNo, Decimal ScaleValue)
        {
            try
            {
                // Readings are dropped when no manual dialog has been opened yet.
                if (ManualScale != null)
                {
                    ManualScale.RecordData(ScaleNo, ScaleValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 调用秤配码
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="ScaleValue"></param>
        protected void GetCalibrationRealScaleValue(Int32 ScaleNo, Decimal ScaleValue)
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
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }
        /// <summary>
        /// 保存称量气
        /// </summary>
        /// <param name="scm"></param>
        /// <param name="IsUpdateEndTime"></param>
        /// <param name="ISCheck"></param>
        private void winManualMode_SaveScaleCheckDataToDB(ScaleCheckModel scm, bool IsUpdateEndTime, bool ISCheck)
        {
            try
            {
                // Saves the scale-check data, passing whether the end time should be updated.
                b_WeighingRecord.SaveScaleCheckDataToDB(scm, IsUpdateEndTime);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 保存称量气
        /// </summary>
        /// <param name="listAutoCalibrateScaleModel"></param>
        private void winManualMode_SaveAutoCheckDataToDB(List<AutoCalibrateScaleModel> listAutoCalibrateScaleModel)
        {
            try
            {
                b_WeighingRecord.SaveAutoCheckScaleRecord(listAutoCalibrateScaleModel);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 手动称是否开始
        /// </summary>
        /// <param name="obj"></param>
        private void winManualMode_ScaleCheckStart(object obj)
        {
            ONS_ManualSignalWrite(1, true, ManualMeasuringSignal.ScaleCheckStart);
        }

        /// <summary>
        /// 输送带手动开始动作
        /// </summary>
        /// <param name="obj"></param>
        private void winManualMode_ConveyorJog(object obj)
        {
            ONS_ManualSignalWrite(1, true, ManualMeasuringSignal.ManualMobileChainConveyor);
        }

        /// <summary>
        /// 平台手动开始动作
        /// </summary>
        /// <param name="obj"></param>
        private void winManualMode_PlatformUpDown(object obj)
        {
            ONS_ManualSignalWrite(1, true, ManualMeasuringSignal.MachineUpAndDown);
        }

        /// <summary>
        /// 手动称停止
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        private void winManualMode_StopWeighing(FormulaDetailModel FormulaDetailModel)
        {
            // Stop uses the formula's line, like measurement start.
            ONS_ManualSignalWrite(FormulaDetailModel.LineNo, true, ManualMeasuringSignal.ManualStopWeighing);
        }

        /// <summary>
        /// 发送配方
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        /// <param name="obj"></param>
        private void winManualMode_ParameterSave(FormulaDetailModel FormulaDetailModel, Object obj)
        {
            ONS_ManualFormulaWrite(FormulaDetailModel);
        }

        /// <summary>
        /// 手动称复原
        /// </summary>
        /// <param name="LineNo"></param>
        protected virtual void ONS_ManualSignalTimeOutWrite(Int32 LineNo, ManualMeasuringSignal ManualMeasuringSignal)
        {
        }

        /// <summary>
        /// 手动称
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="State"></param>
        /// <param name="ManualMeasuringSignal"></param>
        protected virtual void ONS_ManualSignalWrite(Int32 LineNo, Boolean State, ManualMeasuringSignal ManualMeasuringSignal)
        {
        }

        /// <summary>
        /// 手动配方写入
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        public virtual void ONS_ManualFormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
        }

        /// <summary>
        /// 写流量
        /// </summary>
        /// <param name="dicValue"></param>
        public virtual void ONS_ManualFlowWrite(Dictionary<int, int> dicValue)
        {

        }

        /// <summary>
        /// 人工称表格数据
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        protected List<FormulaDetailModel> ON_ManualFormulaDetail(FormulaDetailModel FormulaDetailModel)
        {
            // Returns null when no manual dialog exists. Otherwise it enables the dialog's write
            // button, shows the formula, and returns one row per conduit in which only the
            // matching conduit carries values. SetValue, Speed1 and the offsets are divided by
            // 1000, while Drop and Tolerance are copied as given. SetValue 5000, Speed2 1000 and
            // Tolerance 20 give SetValue 5, Speed2 4, UpperLimit 5.02 and Tolerance 20.
            List<FormulaDetailModel> Result = null;
            try
            {
                if (ManualScale != null)
                {
                    ManualScale.FormulaWriteButtonState(true);
                    ManualScale.ShowFormula(FormulaDetailModel);
                    Result = new List<FormulaDetailModel>();
                    foreach (ConduitModel item in listConduitModels)
                    {
                        FormulaDetailModel ConduitFormulaDetailModel = new FormulaDetailModel();
                        ConduitFormulaDetailModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        ConduitFormulaDetailModel.FormulaNo = CurrentWorkOrder.FormulaNo;
                        ConduitFormulaDetailModel.ProductNo = CurrentWorkOrder.ProductNo;
                        ConduitFormulaDetailModel.ConduitNo = item.ConduitNo;
                        ConduitFormulaDetailModel.ConduitSerialNo = item.ConduitSerialNo;
                        ConduitFormulaDetailModel.LineNo = item.LineNo;
                        ConduitFormulaDetailModel.ScaleConduitNo = item.ScaleConduitNo;
                        ConduitFormulaDetailModel.ScaleConduitSerialNo = item.ScaleConduitSerialNo;
                        if (item.ConduitNo == FormulaDetailModel.ConduitNo)
                        {
                            ConduitFormulaDetailModel.SetValue = FormulaDetailModel.SetValue / 1000;
                            ConduitFormulaDetailModel.Speed1 = FormulaDetailModel.Speed1 / 1000;
                            ConduitFormulaDetailModel.Speed2 = FormulaDetailModel.SetValue - FormulaDetailModel.Speed2 > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Speed2) / 1000 : 0;
                            ConduitFormulaDetailModel.Speed3 = FormulaDetailModel.SetValue - FormulaDetailModel.Speed3 > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Speed3) / 1000 : 0;
                            ConduitFormulaDetailModel.Drop = FormulaDetailModel.Drop;
                            ConduitFormulaDetailModel.Inch = FormulaDetailModel.SetValue - FormulaDetailModel.Inch > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Inch) / 1000 : 0;
                            ConduitFormulaDetailModel.Tolerance = FormulaDetailModel.Tolerance;
                            ConduitFormulaDetailModel.UpperLimit = (FormulaDetailModel.SetValue + FormulaDetailModel.Tolerance) / 1000;
                        }
                        else
                        {
                            // Every other conduit is zeroed, so only the chosen conduit has a
                            // target in the returned list.
                            ConduitFormulaDetailModel.SetValue = 0;
                            ConduitFormulaDetailModel.Speed1 = 0;
                            ConduitFormulaDetailModel.Speed2 = 0;
                            ConduitFormulaDetailModel.Speed3 = 0;
                            ConduitFormulaDetailModel.Drop = 0;
                            ConduitFormulaDetailModel.Inch = 0;
                            ConduitFormulaDetailModel.Tolerance = 0;
                            ConduitFormulaDetailModel.UpperLimit = 0;
                        }
                        Result.Add(ConduitFormulaDetailModel);
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
            return Result;
        }

        /// <summary>
        /// 计量下线点处理准备写入数据
        /// </summary>
        /// <param name="queueWorkBatch"></param>
        protected virtual void ONO_AddMSScaleSchedulingModelsIn(WorkBatch queueWorkBatch)
        {

        }

        /// <summary>
        /// 当前工单自动处理完成
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        /// <param name="QueueWorkBatch"></param>
        protected virtual void ONO_AutoSacleBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch QueueWorkBatch)
        {

        }
        /// <summary>
        /// 增加配方事件
        /// </summary>
        protected void doGetMSWeightParamsEvent()
        {
            // Raise helpers for subclasses. Each one checks for subscribers first, because
            // invoking an event with no handlers would throw.
            if (null != MSWeightParamsEvent)
                MSWeightParamsEvent();
        }

        /// <summary>
        /// 增加配方事件
        /// </summary>
        protected void doGetWorkOrderDetailEvent(AutoScale.Model.ManualPC.WorkOrderModel wom)
        {
            if (null != MSGetWorkOrderDetailEvent)
                MSGetWorkOrderDetailEvent(wom);
        }

        protected void doMSStartWeighingEvent()
        {
            if (null != MSStartWeighingEvent)
                MSStartWeighingEvent();
        }

        /// <summary>
        /// 批次切换
        /// </summary>
        protected void doMSWorkOrderBatchChangeEvent()
        {
            if (null != MSWorkOrderBatchChangeEvent)
                MSWorkOrderBatchChangeEvent();
        }

        /// <summary>
        /// 压力传感器复位
        /// </summary>
        /// <param name="obj"></param>
        protected void doMSResetEvent(object obj)
        {
            if (null != MSResetEvent)
                MSResetEvent(obj);
        }

        /// <summary>
        /// 工单条码打印
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        protected void doWorkOrderBarcodePrintEvent(string WorkOrderNo)
        {
            if (null != WorkOrderBarcodePrintEvent)
                WorkOrderBarcodePrintEvent(WorkOrderNo);
        }

        /// <summary>
        /// 远程下发配方
        /// </summary>
        /// <param name="wom"></param>
        public void doMSScaleBatchComplete(AutoScale.Model.ManualPC.WorkOrderModel wom)
        {
            // Public entry that dispatches to the overridable MSScaleBatchComplete.
            MSScaleBatchComplete(wom);
        }

        protected virtual void MSScaleBatchComplete(AutoScale.Model.ManualPC.WorkOrderModel wom)
        {
        }

        /// <summary>
        /// 条码完成
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool doPrintCompleteBarcode(object obj)
        {
            // Public entry for the overridable PrintCompleteBarcode, which returns true in this
            // class.
            return PrintCompleteBarcode(obj);
        }

        protected virtual bool PrintCompleteBarcode(object obj)
        {
            return true;
        }

        protected virtual bool WorkOrderStartCheck()
        {
            // The base check lets ONSystemRun proceed.
            return true;
        }

        /// <summary>
        /// 更新上料机VAT参数
        /// </summary>
        public virtual void UpdateMachineVATParameters(MachineVATParametersModel MachineVATParameter)
        {
            // Uses the same TankNotify_ reflection lookup, keyed by ChannelNo with dots turned
            // into underscores; an unmatched channel changes nothing. Only the motor and speed
            // parameters are replaced, and MaterialNo and IntelligentFlag keep the values
            // GetMaterialTank loaded.
            try
            {
                Type type = TanksRealTime.GetType();
                PropertyInfo[] properties = type.GetProperties();
                var tank = properties.FirstOrDefault(x => x.Name == string.Format("TankNotify_{0}", MachineVATParameter.ChannelNo.Replace('.', '_')));
                if (tank != null && tank.PropertyType.Name == "TankNotify")
                {
                    object tankObject = tank.GetValue(TanksRealTime, null);
                    TankNotify tankNotify = (TankNotify)tankObject;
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

                    decimal speed2 = tankNotify.Speed2;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Application);
            }
        }

        /// <summary>
        /// 客户自定义License验证
        /// </summary>
        public virtual string ONS_LicenseEvent()
        {
            // With several subscribers, the value returned is the last invoked handler's; with
            // none, it is an empty string.
            if (LicenseEvent != null)
                return LicenseEvent(null);
            else
                return string.Empty;
        }

        /// <summary>
        /// 显示工厂配置界面
        /// </summary>
        public virtual void ONS_ShowFactoryConfig(string Lanaguage, List<AutoScale.Model.XML.WordCodeGroupModel> listWordCodeGroupModels)
        {
        }

        /// <summary>
        /// 显示系统配置界面
        /// </summary>
        public virtual void ONS_ShowSystemConfig(string Lanaguage, List<AutoScale.Model.XML.WordCodeGroupModel> listWordCodeGroupModels)
        {
        }
    }
}
