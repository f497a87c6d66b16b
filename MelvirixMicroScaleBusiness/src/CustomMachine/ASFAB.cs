/*
 * Drives one weighing line of a multi-scale dosing machine. A Scale device object raises events,
 * and handlers here keep the shared real-time models current: TanksRealTime, WoBatchsRealTime,
 * Alarm and MachineRealTime. Base-class and operator requests are turned into Scale method calls.
 * QueueWorkBatchs holds one work batch per scale, and each finished data upload drops the front
 * batch and appends an empty one, so batches move one scale position per cycle. Formula download
 * is a PLC handshake: OnFinishingFormula builds per-conduit setpoints with staged cutoffs from
 * each tank's flow figures, the write completes, and the request is turned off. ONS_InitLoadScale
 * must run first, because it creates OScale.
 */
using AutoScale.BLL.Forms;
using DriverServiceEx.Device;
using Melvirix.MicroScale.Business.CustomModel;
using Melvirix.MicroScale.Business.CustomScale;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using Melvirix.MicroScale.Business.SystemConfig;
using Melvirix.MicroScale.Business.PropertyUI;
using Melvirix.MicroScale.Business.PropertyUI.DProperty;
using Melvirix.MicroScale.Business.Common.SystemManage.SystemClass;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using AutoScale.Model;
using System.Data;
using AutoScale.Model.XML;
using System.Collections.Concurrent;
using Common;
using System.Threading.Tasks;
using ConduitModel = ElmeRen.MicroScale.Business.CustomModel.ConduitModel;
using FormulaDetailModel = ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel;
using GetDataCompleteModel = ElmeRen.MicroScale.Business.CustomModel.GetDataCompleteModel;
using SystemSetting = ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass.SystemSetting;
using SystemSettingGroup = ElmeRen.MicroScale.Business.CustomModel.SystemSettingGroup;
using SystemSettingItem = ElmeRen.MicroScale.Business.CustomModel.SystemSettingItem;
using TankNotify = ElmeRen.MicroScale.Business.PropertyUI.DProperty.TankNotify;
using WoBatchNotify = ElmeRen.MicroScale.Business.PropertyUI.DProperty.WoBatchNotify;
using WorkBatch = ElmeRen.MicroScale.Business.CustomModel.WorkBatch;
using SubsystemSetting = CustomScale.Business.Common.SystemManage.SystemClass.SubsystemSetting;

namespace Melvirix.MicroScale.Business.CustomMachine
{
    using Common = global::Common;
    using LogType = global::Common.Log.LogType;

    /// <summary>
    /// Machine-specific OnLineScale for a single line, always addressed as LineNo 1. Most handlers
    /// wrap their body in try/catch and log the exception, so an error in one event handler does
    /// not propagate back into the Scale object that raised it.
    /// </summary>
    public class ASFAB : OnLineScale
    {
        #region 实例化对象
        /// <summary>
        /// 磅称
        /// </summary>
        Scale OScale;
        /// <summary>
        /// 设备比例参数逻辑处理
        /// </summary>
        B_Flow BFlow = new B_Flow();
        /// <summary>
        /// 设备通道
        /// </summary>
        Channel<Group<Item>> IDeviceChannel;
        /// <summary>
        /// 数据上传锁
        /// </summary>
        protected object lockDataUpLoad = new object();
        #endregion

        #region 构造
        /// <summary>
        /// Only forwards systemSetting to the base. All device setup waits for ONS_InitLoadScale,
        /// so OScale is still null after construction.
        /// </summary>
        public ASFAB(SystemSetting systemSetting)
            : base(systemSetting)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        #endregion

        #region  系统初始化
        #region  系统初始化

        /// <summary>
        /// 系统初始化
        /// </summary>
        protected override void ONS_InitLoadScale()
        {
            try
            {
                if (listResets == null)
                {
                    listResets = new List<ResetInitLoadCompleteModel>();
                }
                listResets.Add(new ResetInitLoadCompleteModel() { LineNo = 1, IsComplete = false });
                //获取加载设备列表
                IDeviceChannel = SubsystemSetting.IDeviceService.ListItems.FirstOrDefault(line => line.LineNo == systemSetting.MachineID.ToString());
                //实例化磅称
                OScale = new Scale(systemSetting, IDeviceChannel);
                // Every handler is attached before base.ONS_InitLoadScale and OScale.InitLoad run,
                // so any event the device raises while loading already has a receiver.
                OScale.EPCFormulaHandShakeOnComplete += new Scale.DeviceActionEventArgs(OScale_EPCFormulaHandShakeOnComplete);
                OScale.EPCFormulaWriteComplete += new Scale.DeviceActionParamEventArgs(OScale_EPCFormulaWriteComplete);
                OScale.EPCFormulaHandShakeOffComplete += new Scale.DeviceActionEventArgs(OScale_EPCFormulaHandShakeOffComplete);
                OScale.EPCDataUploadHandShakeOnComplete += new Scale.DeviceActionEventArgs(OScale_EPCDataUploadHandShakeOnComplete);
                OScale.EPCDataUploadComplete += new Scale.DicDoubleEventArgs(OScale_EPCDataUploadComplete);
                OScale.EPCDataUploadHandShakeOffComplete += new Scale.DeviceActionEventArgs(OScale_EPCDataUploadHandShakeOffComplete);
                OScale.ESystemRunCompete += new Scale.DeviceActionEventArgs(OScale_ESystemRunCompete);
                OScale.EWriteNextFlagCompete += new Scale.DeviceActionEventArgs(OScale_EWriteNextFlagCompete);
                OScale.EMeasuringSignalsRealTime += new Scale.RealTimeValueEventArgs(OScale_EMeasuringSignalsRealTime);
                OScale.ETankMeasuringComplete += new Scale.DicDoubleEventArgs(OScale_ETankMeasuringComplete);
                OScale.ETankInchComplete += new Scale.DicBucketDoubleEventArgs(OScale_ETankInchComplete);
                OScale.EAlarmRealTime += new Scale.RealTimeValueEventArgs(OScale_EAlarmRealTime);
                OScale.EScaleRealValue += new Scale.DicDoubleEventArgs(OScale_EScaleRealValue);
                OScale.ESpeedRealValue += new Scale.DicDoubleEventArgs(OScale_ESpeedRealValue);
                OScale.EControlRealValue += new Scale.RealTimeValueEventArgs(OScale_EControlRealValue);
                OScale.EConnectionRealTime += new Scale.RealTimeValueEventArgs(OScale_EConnectionRealTime);
                OScale.EControlResetCompete += new Scale.DeviceActionEventArgs(OScale_EControlResetCompete);
                OScale.ESystemRestartCompete += new Scale.DeviceActionEventArgs(OScale_ESystemRestartCompete);
                OScale.EResetInLoadComplete += new Scale.DeviceActionEventArgs(OScale_EResetInLoadComplete);
                OScale.ESaveParameterComplete += new Scale.SaveParameterActionEventArgs(OScale_ESaveParameterComplete);
                OScale.EGetBoolenParameterComplete += new Scale.GetBoolenValueEventArgs(OScale_EGetBoolenParameterComplete);
                OScale.EGetDoubleParameterComplete += new Scale.GetDoubleValueEventArgs(OScale_EGetDoubleParameterComplete);
                OScale.EManualSignalComplete += new Scale.ManualSignalEventArgs(OScale_EManualSignalComplete);
                //联机1
                OScale.EPCCheckScaleHandShakeOnComplete += new Scale.DeviceActionEventArgs(OScale_EPCCheckScaleHandShakeOnComplete);
                // Check-scale handshake: the ON event triggers a read of the scale number, the
                // result is checked and forwarded with a weight, then the request is turned off.
                OScale.EPCCheckScaleComplete += new Scale.CheckScaleEventArgs(OScale_EPCCheckScaleComplete);
                OScale.EPCCheckScaleHandShakeOffComplete += new Scale.DeviceActionEventArgs(OScale_EPCCheckScaleHandShakeOffComplete);
                //联机2
                OScale.EPCCalibrationRunComplete += new Scale.CheckScaleEventArgs(OScale_EPCCalibrationRunComplete);
                // The calibration handshake follows the same ON, read scale number, request OFF
                // pattern. EPCCalibrationRunComplete additionally starts the ScaleCalibrationStart
                // countdown.
                OScale.EPCCalibrationScaleHandShakeOnComplete += new Scale.DeviceActionEventArgs(OScale_EPCCalibrationScaleHandShakeOnComplete);
                OScale.EPCCalibrationScaleComplete += new Scale.CheckScaleEventArgs(OScale_EPCCalibrationScaleComplete);

                // Runs only after OScale has been created and subscribed, so overrides here that
                // need OScale find it set if they are reached from the base initialisation.
                base.ONS_InitLoadScale();

                //初始化加载组件
                OScale.InitLoad();

                // Requests the BucketType parameters on a background task. The reply comes through
                // OScale_EGetBoolenParameterComplete and sets each tank's BucketType, which
                // OnFinishingFormula reads when deciding whether the first-stage cutoff applies.
                ONS_SF_TagSelected(1, SystemSettingTypeEnum.BucketType);
                // Clears the PLC error flag at start-up. OScale_EConnectionRealTime later sets it
                // from the live connection state.
                MachineRealTime.PLCError = false;
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        #endregion
        #endregion

        #region 重写方法
        static ASFAB()
        {
            // Tells WPF to look up the default style keyed by the ASFAB type instead of the style
            // of the base control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ASFAB), new FrameworkPropertyMetadata(typeof(ASFAB)));
        }

        #region 重写称报警逻辑处理
        /// <summary>
        /// OnS_ScaleAlarm
        /// </summary>
        /// <param name="AlarmType">报警类型</param>
        /// <param name="BucketNo">桶号</param>
        /// <param name="ScaleNo">称位</param>
        /// <param name="AlarmFlag">报警标识</param>
        /// <param name="AlarmNo">报警号</param>
        protected override void OnS_Alarm_ScaleAlarmEvent(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                WorkBatch ScaleWoBatch = null;
                int ScaleValue = 0;
                // Maps the alarm to a scale position. Bucket-level alarms convert a bucket number
                // to its scale, while scale-level alarms already carry the scale number. None and
                // OtherAlarm map nothing but still reach AddAlarm.
                switch (AlarmType)
                {
                    #region 空
                    case AlarmEnum.None:
                        break;
                    #endregion

                    #region 称重超时 称重超差
                    case AlarmEnum.TimeOut:
                    case AlarmEnum.MeasuringSurplus:
                        // Buckets past ScaleNum × EachScaleBucketNum are not mapped to a scale.
                        // They are still passed to AddAlarm after the switch, with a null work
                        // batch.
                        if (BucketNo <= (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum))
                        {
                            // Bucket to scale by ceiling division. With EachScaleBucketNum 2,
                            // buckets 1 and 2 give scale 1, and bucket 5 gives ceiling(2.5) = 3.
                            ScaleValue = (int)Math.Ceiling((double)BucketNo / systemSetting.EachScaleBucketNum);
                            //查找报警工位
                            ScaleWoBatch = OnL_GetScaleWoBatch(ScaleValue);
                            var OScaleSetValue = OnL_GetWoBatchRealTime(ScaleValue);
                            // The scale's alarm flag is set only while a work order is on that
                            // position. An idle position keeps its earlier flag.
                            // OnL_MeasuringAlarm is called either way.
                            if (OScaleSetValue != null)
                                if (!string.IsNullOrWhiteSpace(OScaleSetValue.WorkOrderNo)) OScaleSetValue.ScaleAlarm = AlarmFlag;
                            OnL_MeasuringAlarm(AlarmType, BucketNo, ScaleNo, ScaleWoBatch, OScaleSetValue);
                        }
                        break;
                    #endregion

                    #region 称量超限,电机过载,异常码,稳定超时
                    case AlarmEnum.ScaleWeightChecking:
                    case AlarmEnum.MotorOverload:
                    case AlarmEnum.Abnormal:
                    case AlarmEnum.StableTimeOut:
                        // Scale-level alarms are range-checked against ScaleNum alone. An
                        // out-of-range scale number skips the mapping and reaches AddAlarm with a
                        // null batch.
                        if (ScaleNo <= systemSetting.ScaleNum)
                        {
                            ScaleValue = ScaleNo;
                            //查找报警工位
                            ScaleWoBatch = OnL_GetScaleWoBatch(ScaleValue);
                            var OScaleSetValue = OnL_GetWoBatchRealTime(ScaleValue);
                            if (OScaleSetValue != null)
                                if (!string.IsNullOrWhiteSpace(OScaleSetValue.WorkOrderNo)) OScaleSetValue.ScaleAlarm = AlarmFlag;
                            OnL_MeasuringAlarm(AlarmType, BucketNo, ScaleNo, ScaleWoBatch, OScaleSetValue);
                        }
                        break;
                    #endregion

                    #region 其他报警类型
                    case AlarmEnum.OtherAlarm:
                        break;
                    #endregion
                }
                //报警AlarmEventArgs
                AddAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, ScaleWoBatch);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        #endregion

        #region 异常吊重
        /// <summary>
        /// 异常吊重
        /// </summary>
        protected override void Alarm_AbnormalLiftingEvent()
        {
            try
            {
                // Lifting is acted on only during automatic measuring. The pause it causes cannot
                // be lifted through ONS_Pause while the AbnormalLifting alarm stays set.
                if (MachineRealTime.Measurement)
                {
                    ONS_Pause(true);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        #endregion

        #region 刷新当前
        /// <summary>
        /// 刷新当前
        /// </summary>
        protected override void OnS_RefreshWoBatchs()
        {
            try
            {
                // Copies the queued batches into the numbered WoBatchNotify_NO_nn properties of
                // WoBatchsRealTime, found by reflection on the property name.
                Type type = this.WoBatchsRealTime.GetType();
                PropertyInfo TypePropertyInfo = null;
                int Count = QueueWorkBatchs.Count;
                int n = 0;
                for (int i = 0; i < QueueWorkBatchs.Count; i++)
                {
                    TypePropertyInfo = null;
                    WorkBatch OWorkBatch = QueueWorkBatchs.ElementAt(i);
                    // Queue element i is shown at position n = Count − i. With three batches, the
                    // front of the queue (i = 0) is position 3 and the newest entry (i = 2) is
                    // position 1. OnS_DataUpLoad relies on this when it shifts the queue.
                    n = Count - i;
                    // A missing property, such as position 13 when only twelve exist, is skipped
                    // silently.
                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("WoBatchNotify_NO_{0:00}", n));
                    if (TypePropertyInfo != null)
                    {
                        object classObj = TypePropertyInfo.GetValue(this.WoBatchsRealTime, null);
                        WoBatchNotify classWo = (WoBatchNotify)classObj;
                        classWo.WorkOrderNo = OWorkBatch.WorkOrderNo;
                        classWo.Batch = OWorkBatch.CurrentBatch;
                        classWo.BatchAlarm = OWorkBatch.BatchAlarm;
                        // The live setpoint is cleared here. OnS_UpdateWoBatchSetValue fills it
                        // while one of the position's tanks is measuring.
                        classWo.SetValue = 0;
                        if (OWorkBatch.listBucketFormulas != null && OWorkBatch.listBucketFormulas.Count > 0)
                        {
                            // Positions beyond ScaleNum keep whatever totals they had. This case
                            // only arises when the queue holds more batches than there are scales.
                            if (n <= systemSetting.ScaleNum)
                            {
                                // Only writes a log note that position 1 needs a new formula
                                // download. Nothing is sent to the device here.
                                if (OWorkBatch.NextFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel && n == 1)
                                {
                                    ArrayList ot = new ArrayList();
                                    ot.Add(string.Format("机台1===需要===配方下载,工单号:{0},批次号:{1}", classWo.WorkOrderNo, classWo.Batch));
                                    Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                                }

                                // Totals are cumulative up to this position, covering conduits 1
                                // to n × EachScaleBucketNum, each value ×1000. With
                                // EachScaleBucketNum 2 and n = 2, conduits 1 to 4 are summed.
                                classWo.ActualTotalValue = (decimal)(double)OWorkBatch.listBucketFormulas.Where(s => s.ConduitSerialNo <= n * systemSetting.EachScaleBucketNum).Sum(s => s.ActualValue * 1000);
                                classWo.SetTotalValue = (decimal)(double)OWorkBatch.listBucketFormulas.Where(s => s.ConduitSerialNo <= n * systemSetting.EachScaleBucketNum).Sum(s => s.SetValue * 1000);
                            }
                        }
                        else
                        {
                            // A batch without formulas shows zero totals, so an empty slot never
                            // displays the figures of the batch that left it.
                            classWo.ActualTotalValue = 0;
                            classWo.SetTotalValue = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        #endregion
        #endregion

        #region 绑定事件
        #region 系统RUN
        /// <summary>
        /// 系统RUN
        /// </summary>
        protected override void OnS_SystemRun()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("系统启动");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.ButtonAction));
                if (OScale != null)
                {
                    // Each run starts with the measuring direction DifferentFormulaIntoBarrel, set
                    // before the run command is sent. The completion arrives later through
                    // OScale_ESystemRunCompete.
                    CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                    OScale.MSystemRun();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_ESystemRunCompete
        /// </summary>
        private void OScale_ESystemRunCompete()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("系统启动完成");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.ButtonAction));
                // Completion handling is left entirely to the base class.
                OnL_SystemRunComplete();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        #endregion

        #region 下达配方
        /// <summary>
        /// OScale_EPCFormulaHandShakeOnComplete
        /// </summary>
        private void OScale_EPCFormulaHandShakeOnComplete()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("机台1配方交握点ON 成功,开始写配方====================================================================");
                if (CurrentWorkOrder != null) ot.Add(string.Format("工单号{0},目标批次{1},当前批次{2}", CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.FinishBatch, CurrentWorkOrder.CurrentBatch));
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                //配方不为空继续执行
                if (CurrentWorkOrder != null
                    && CurrentWorkOrder.WorkOrderNo != ""
                    && CurrentWorkOrder.listBucketFormulas != null)
                {
                    // A table is built only for a current work order with a number and a formula
                    // list. The write carries flag 3, which OScale_EPCFormulaWriteComplete answers
                    // in auto mode by turning the formula request off.
                    if (OScale != null)
                    {
                        // The table covers every queued batch through OnFinishingFormula, not only
                        // CurrentWorkOrder.
                        List<FormulaDetailModel> ListFormula = OnFinishingFormula();
                        OScale.MFormulaWrite(ListFormula, 3, 0);
                    }
                }
                else
                {
                    ot = new ArrayList();
                    ot.Add("机台1配方下载逻辑错误,乱要配方");
                    Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                    if (OScale != null)
                    {
                        // Without a usable work order the formula request is turned off straight
                        // away instead of being answered with a write.
                        OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 整理写配方
        /// </summary>
        private List<FormulaDetailModel> OnFinishingFormula()
        {
            // Builds the full table written to the device: two conduit entries per queued batch,
            // ordered from position 1 upwards, each with a setpoint and staged cutoffs. The tank
            // models are updated along the way (Tolerance, Drop, InchOn and the M flags), which
            // prepares them for the inching feedback. Returns whatever was built before an
            // exception, possibly an empty list.
            List<FormulaDetailModel> ListFormula = new List<FormulaDetailModel>();
            try
            {
                List<FormulaDetailModel> cnt;
                FormulaDetailModel formula;
                #region 返回设置 当前工位
                // Walks the queue from the back. Element i feeds the conduit pair (T − 2(i+1), T −
                // 2i], where T = EachScaleBucketNum × ScaleNum. With T = 6: i = 2 gives conduits 1
                // and 2, i = 1 gives 3 and 4, and i = 0 gives 5 and 6, matching the log label
                // ScaleNum − i.
                for (int i = QueueWorkBatchs.Count - 1; i >= 0; i--)
                {
                    // A batch with no formula list gets an empty one, so the padding branch can
                    // append to it.
                    if (QueueWorkBatchs.ElementAt(i).listBucketFormulas == null)
                    {
                        QueueWorkBatchs.ElementAt(i).listBucketFormulas = new List<FormulaDetailModel>();
                    }
                    List<FormulaDetailModel> listBucketFormulas = QueueWorkBatchs.ElementAt(i).listBucketFormulas;
                    // Selects the batch's formulas whose ConduitSerialNo falls in this element's
                    // pair of slots. Formulas for other slots in the same batch are not written
                    // for this element.
                    cnt = listBucketFormulas.Where(cn => cn.ConduitSerialNo > (systemSetting.EachScaleBucketNum * systemSetting.ScaleNum) - ((i + 1) * 2) && cn.ConduitSerialNo <= (systemSetting.EachScaleBucketNum * systemSetting.ScaleNum) - (i * 2)).ToList();
                    // Fewer than two matches replaces the pair with two blank entries. These are
                    // also appended to the batch, so on the next call the batch has at least two
                    // matches and takes this branch.
                    if (cnt != null && cnt.Count >= 2)
                    {
                        foreach (FormulaDetailModel formulaModel in cnt)
                        {
                            // Places each formula by serial number, and the break after adding
                            // ends the scan once it is placed. Output order within a pair follows
                            // the batch's list, not the serial order.
                            for (int j = systemSetting.EachScaleBucketNum * systemSetting.ScaleNum - ((i + 1) * 2); j < systemSetting.EachScaleBucketNum * systemSetting.ScaleNum - (i * 2); j++)
                            {
                                if (j + 1 == formulaModel.ConduitSerialNo)
                                {
                                    // The tank's live model supplies the speed, flow and inertia
                                    // figures, and it receives the values derived here.
                                    var ot = OnS_GetTankRealTime(formulaModel.ConduitSerialNo);
                                    // The values go into a new object, so the derived stage values
                                    // do not overwrite the batch's stored formula.
                                    formula = new FormulaDetailModel();
                                    formula.ActualValue = formulaModel.ActualValue;
                                    formula.Batch = formulaModel.Batch;
                                    formula.BU_Code = formulaModel.BU_Code;
                                    formula.MaterialNo = formulaModel.MaterialNo;
                                    formula.BucketNo = formulaModel.BucketNo;
                                    formula.ConduitNo = formulaModel.ConduitNo;
                                    formula.ConduitSerialNo = formulaModel.ConduitSerialNo;
                                    formula.LineNo = formulaModel.LineNo;
                                    formula.ScaleConduitNo = formulaModel.ScaleConduitNo;
                                    formula.ScaleConduitSerialNo = formulaModel.ScaleConduitSerialNo;
                                    formula.CurrentBatch = formulaModel.CurrentBatch;
                                    formula.DenseRank = formulaModel.DenseRank;
                                    formula.IsJump = formulaModel.IsJump;
                                    formula.LineNo = formulaModel.LineNo;
                                    formula.StartBatch = formulaModel.StartBatch;
                                    formula.SetValue = formulaModel.SetValue;
                                    // Only positive setpoints get staged cutoffs. A zero or
                                    // negative setpoint is sent with every setpoint field zeroed.
                                    if (formulaModel.SetValue > 0)
                                    {
                                        decimal Drop = 0;
                                        #region 一段  计量角度   二段  三段  计算
                                        // With systemSetting.Drop on, the formula's own Drop is
                                        // the margin; otherwise its Tolerance is. The margin is
                                        // compared ×1000 against the tank's inertia figures.
                                        if (systemSetting.Drop)
                                        {
                                            Drop = formulaModel.Drop;
                                        }
                                        else
                                        {
                                            Drop = formulaModel.Tolerance;
                                        }
                                        formula.Tolerance = formulaModel.Tolerance;
                                        formula.UpperLimit = formulaModel.UpperLimit;
                                        // ot.Tolerance keeps the margin ×1000. The three M flags
                                        // are cleared so each call decides afresh which stages and
                                        // inching the tank uses.
                                        ot.Tolerance = Drop * 1000;
                                        ot.InchM = false;
                                        ot.Speed2M = false;
                                        // Big-bucket tanks whose margin ×1000 exceeds
                                        // Speed1Inertia skip stages 2 and 3: Speed2, Speed3, Inch
                                        // and Drop all become SetValue − Speed1Inertia/10000,
                                        // floored at 0, and Speed1Inertia is recorded as the drop.
                                        // For example, SetValue 0.5 with Speed1Inertia 200 gives
                                        // 0.48. Otherwise Speed2 = SetValue − ot.Speed2/10000 and
                                        // the Speed2Inertia test follows.
                                        ot.Speed3M = false;
                                        //寸动值 大于一段惯性增量 并且为大小桶
                                        if (Drop * 1000 > ot.Speed1Inertia * 1 && ot.BucketType)
                                        {
                                            //二段流量
                                            formula.Speed2 = ot == null ? formulaModel.SetValue : (formulaModel.SetValue - ((ot.Speed1Inertia * 1) / 10000)) > 0 ? formulaModel.SetValue - ((ot.Speed1Inertia * 1) / 10000) : 0;
                                            //式中数字1为磅校正值，与称量放大倍数配合，该值的变化将导致控制的绝对误差变化。
                                            formula.Speed3 = formula.Speed2;

                                            //寸动流量
                                            formula.Inch = formula.Speed2;
                                            //落差(一段流量=正常情况+补偿角度)
                                            formula.Drop = formula.Speed2;
                                            //二段流量开
                                            ot.InchOn = 1;
                                            //记录落差
                                            ot.Drop = ot.Speed1Inertia;
                                        }
                                        else
                                        {
                                            //二段流量
                                            formula.Speed2 = ot == null ? formulaModel.SetValue : (formulaModel.SetValue - (ot.Speed2) / 10000) > 0 ? formulaModel.SetValue - (ot.Speed2) / 10000 : 0;

                                            // Stage 2 counts as used only when its cutoff is above
                                            // 0.0001. A setpoint smaller than the subtraction is
                                            // floored to 0 and leaves Speed2M false.
                                            ot.Speed2M = formula.Speed2 > 0.0001M;

                                            #region 计算落差
                                            //二段惯性最大 并且超差值小于二段惯性增量
                                            if (Drop * 1000 > (ot.Speed2Inertia * 1))
                                            {
                                                //三段流量
                                                formula.Speed3 = ot == null ? formulaModel.SetValue : (formulaModel.SetValue - ((ot.Speed2Inertia * 1) / 10000)) > 0 ? formulaModel.SetValue - ((ot.Speed2Inertia * 1) / 10000) : 0;
                                                //寸动流量
                                                formula.Inch = formula.Speed3;
                                                //落差
                                                formula.Drop = formula.Speed3;
                                                //二段流量开
                                                ot.InchOn = 1;
                                                // A margin ×1000 above Speed2Inertia lets stage 3,
                                                // inching and drop share one cutoff, SetValue −
                                                // Speed2Inertia/10000. That inertia is recorded as
                                                // the tank's drop, and InchOn is 1.
                                                ot.Drop = ot.Speed2Inertia;
                                            }
                                            else
                                            {
                                                //三段流量
                                                formula.Speed3 = ot == null ? formulaModel.SetValue : (formulaModel.SetValue - (ot.Speed3) / 10000) > 0 ? formulaModel.SetValue - (ot.Speed3) / 10000 : 0;
                                                // Otherwise Speed3 = SetValue − ot.Speed3/10000, and
                                                // stage 3 counts as used when that is above 0.0001.
                                                ot.Speed3M = formula.Speed3 > 0.0001M;
                                                //三段惯性最大 并且超差值小于三段惯性增量
                                                decimal Speed3Inertia = 0;
                                                // Rounds Speed3Inertia up to the next half step. 6.0
                                                // stays 6, 6.2 becomes 6.5, and 6.7 becomes 7, so
                                                // any fraction of 0.5 or more goes to the next whole
                                                // number.
                                                decimal Number = Math.Floor(ot.Speed3Inertia);
                                                decimal Rem = ot.Speed3Inertia - Number;
                                                //将小数点前后五舍六入 6 9 9 9 == 7 1 0
                                                if (Rem >= 0.5M) { Speed3Inertia = ++Number; }
                                                else if (Rem == 0) { Speed3Inertia = Number; }
                                                else { Speed3Inertia = Number + 0.5M; }
                                                // A margin above the rounded stage-3 inertia needs
                                                // no inching. Drop and Inch become SetValue −
                                                // inertia/10000 and InchOn is 1. For example,
                                                // inertia 6.5 with SetValue 0.5 gives 0.49935.
                                                if (Drop * 1000 > Speed3Inertia)
                                                {
                                                    //落差
                                                    formula.Drop = ot == null ? formulaModel.SetValue : (formulaModel.SetValue - Speed3Inertia / 10000) > 0 ? formulaModel.SetValue - Speed3Inertia / 10000 : 0;
                                                    //寸动流量
                                                    formula.Inch = formula.Drop;
                                                    //记录落差值
                                                    ot.Drop = Speed3Inertia;
                                                    ot.InchM = false;
                                                    //二段流量开
                                                    ot.InchOn = 1;
                                                }
                                                else
                                                {
                                                    // Inching mode. The inch-on time comes from the
                                                    // margin and the learned InchingSpeed, and defaults
                                                    // to 0.2 while no speed has been learned
                                                    // (InchingSpeed 0).
                                                    ot.InchM = true;
                                                    //寸动开
                                                    decimal Speed3Value = 0.2M;
                                                    //三段惯性增量(寸动流量不为0.需要用寸动流量计算)
                                                    if (ot.InchingSpeed != 0)
                                                    {
                                                        // Time = margin ×1000 ÷ (InchingSpeed × 0.02),
                                                        // rounded to one decimal. For example, margin 0.002
                                                        // with InchingSpeed 200 gives 2 ÷ 4 = 0.5.
                                                        Speed3Value = Math.Round(Drop * 1000 / (ot.InchingSpeed * (decimal)0.0200), 1);
                                                    }
                                                    //寸动开 最小0.2秒 最大1秒
                                                    Speed3Value = Speed3Value <= 0.2M ? 0.2M : Speed3Value > 1 ? 1 : Speed3Value;
                                                    // The value stored here has already been clamped to
                                                    // 0.2–1, so 0.1 becomes 0.2 and 1.4 becomes 1.
                                                    // OScale_ETankInchComplete later divides by this
                                                    // InchOn when it derives the flow per inching step.
                                                    ot.InchOn = Speed3Value;
                                                    //寸动惯性
                                                    decimal InchInertiaValue = 0;
                                                    // Inching inertia = InchingSpeed × InchOn × 0.02,
                                                    // rounded up to the next half step as for stage 3.
                                                    // With 200 and 0.5 this is exactly 2.0, so it stays
                                                    // 2.
                                                    decimal InchInertiaNumber = Math.Floor(ot.InchingSpeed * Speed3Value * 0.0200M);
                                                    decimal InchInertiaRem = ot.InchingSpeed * Speed3Value * 0.0200M - InchInertiaNumber;
                                                    //有小数 向前加 6 9 9 9 == 7 1 0
                                                    if (InchInertiaRem >= 0.5M) { InchInertiaValue = ++InchInertiaNumber; }
                                                    else if (InchInertiaRem == 0) { InchInertiaValue = InchInertiaNumber; }
                                                    else { InchInertiaValue = InchInertiaNumber + 0.5M; }

                                                    //落差 要小于超差值才会下落
                                                    if (Drop * 1000 > InchInertiaValue)
                                                    {
                                                        //落差流量下落
                                                        formula.Drop = ot == null ? formulaModel.SetValue : (formulaModel.SetValue - (InchInertiaValue) / 10000) > 0 ? formulaModel.SetValue - (InchInertiaValue) / 10000 : 0;
                                                        // A margin above the inching inertia sets the drop
                                                        // cutoff to SetValue − inertia/10000 and records
                                                        // that inertia as the tank's drop.
                                                        ot.Drop = InchInertiaValue;
                                                    }
                                                    else
                                                    {
                                                        //落差流量下落 大于超差值需要下落超差值 减少累计误差
                                                        formula.Drop = ot == null ? formulaModel.SetValue : (formulaModel.SetValue - (Drop)) > 0 ? formulaModel.SetValue - (Drop) : 0;
                                                        // Otherwise the cutoff is SetValue − Drop, and
                                                        // ot.Drop stores Drop × 1000. In the running
                                                        // example, margin ×1000 = 2 is not above the inertia
                                                        // 2, so this branch runs.
                                                        ot.Drop = Drop * 1000;
                                                    }
                                                    //寸动流量
                                                    formula.Inch = ot == null ? formulaModel.SetValue : (formulaModel.SetValue - (ot.Inch) / 10000) > 0 ? formulaModel.SetValue - (ot.Inch) / 10000 : 0;
                                                }
                                                #endregion
                                            }
                                        }
                                        // InchOn comes from the tank, whichever branch set it.
                                        // InchOff is passed through from the tank unchanged.
                                        formula.InchOn = ot.InchOn;
                                        formula.InchOff = ot.InchOff;
                                        #endregion
                                    }
                                    else
                                    {
                                        // Every setpoint, stage and inching field is zero, so no
                                        // cutoff or timing value is sent for this conduit.
                                        formula.SetValue = 0;
                                        formula.Speed1 = 0;
                                        formula.Speed2 = 0;
                                        formula.Speed3 = 0;
                                        formula.Drop = 0;
                                        formula.Inch = 0;
                                        formula.Tolerance = 0;
                                        formula.UpperLimit = 0;
                                        formula.InchOn = 0;
                                        formula.InchOff = 0;
                                    }

                                    ArrayList ot11111 = new ArrayList();
                                    // Logs values ×1000 under the position label ScaleNum − i. The
                                    // extra speed, flow and angle lines go to the FlowFormula file
                                    // only for positive setpoints.
                                    ot11111.Add(string.Format("称位:{0},桶号:{1},设定值:{2},二段变速值:{3},三段变速值:{4},寸动值:{5},落差值{6},寸动开{7},寸动关{8},超差值{9}", systemSetting.ScaleNum - i, formula.ConduitSerialNo, formula.SetValue * 1000, formula.Speed2 * 1000, formula.Speed3 * 1000, formula.Inch * 1000, formula.Drop * 1000, formula.InchOn, formula.InchOff, formula.UpperLimit * 1000));

                                    if (formula.SetValue > 0)
                                    {
                                        ot11111.Add(string.Format("称位:{0},桶号:{1},一段速:{2},二段:{3},三段:{4},寸动:{5}", systemSetting.ScaleNum - i, formula.ConduitSerialNo, ot.Speed, ot.Speed2, ot.Speed3, ot.Inch));
                                        ot11111.Add(string.Format("称位:{0},桶号:{1},一段速流量:{2},二段流量:{3},三段流量:{4},寸动流量:{5}", systemSetting.ScaleNum - i, formula.ConduitSerialNo, ot.FirstSpeed, ot.SecondSpeed, ot.ThirdSpeed, ot.InchingSpeed));
                                        ot11111.Add(string.Format("称位:{0},桶号:{1},一段速角度:{2},二段角度:{3},三段角度:{4}", systemSetting.ScaleNum - i, formula.ConduitSerialNo, ot.FirstAngle, ot.SecondAngle, ot.ThirdAngle));
                                        Common.Log.GetIns().WriteReadmeLog(ot11111, LogType.File, "FlowFormula");
                                    }
                                    Common.Log.GetIns().WriteReadmeLog(ot11111, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                                    ListFormula.Add(formula);
                                    // Ends the slot scan once this formula has been placed in the
                                    // table.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Padding: two blank formulas numbered by their slot. For example, j = 2
                        // and 3 give NO.03 and NO.04 with serial numbers 3 and 4.
                        for (int j = systemSetting.EachScaleBucketNum * systemSetting.ScaleNum - ((i + 1) * 2); j < systemSetting.EachScaleBucketNum * systemSetting.ScaleNum - (i * 2); j++)
                        {
                            formula = new FormulaDetailModel();
                            formula.ActualValue = 0;
                            formula.Batch = 0;
                            formula.BU_Code = "";
                            formula.MaterialNo = "";
                            formula.BucketNo = "";
                            formula.ConduitNo = "NO." + (j + 1).ToString("00");
                            formula.ConduitSerialNo = j + 1;
                            formula.LineNo = 0;
                            formula.ScaleConduitNo = "NO." + (j + 1).ToString("00");
                            formula.ScaleConduitSerialNo = j + 1;
                            formula.CurrentBatch = 0;
                            formula.DenseRank = 0;
                            formula.IsJump = false;
                            formula.LineNo = 0;
                            formula.StartBatch = 0;
                            formula.SetValue = 0;
                            formula.Speed1 = 0;
                            formula.Speed2 = 0;
                            formula.Speed3 = 0;
                            formula.Drop = 0;
                            formula.Inch = 0;
                            formula.Tolerance = 0;
                            formula.UpperLimit = 0;
                            formula.InchOn = 0;
                            formula.InchOff = 0;
                            ArrayList ot11111 = new ArrayList();
                            ot11111.Add(string.Format("称位:{0},桶号:{1},设定值:{2},二段变速值:{3},三段变速值:{4},寸动值:{5},落差值{6},寸动开{7},寸动关{8}", systemSetting.ScaleNum - i, formula.ConduitSerialNo, formula.SetValue, formula.Speed2, formula.Speed3, formula.Inch, formula.Drop, formula.InchOn, formula.InchOff));
                            Common.Log.GetIns().WriteReadmeLog(ot11111, LogType.File, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                            // Appending to the batch keeps its list in step with what is written
                            // to the device for this pair.
                            QueueWorkBatchs.ElementAt(i).listBucketFormulas.Add(formula);
                            ListFormula.Add(formula);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
            // The same builder serves the formula handshake and ONS_WriteNextFormula.
            return ListFormula;
        }

        /// <summary>
        /// OScale_EPCFormulaWriteComplete
        /// </summary>
        /// <param name="Flag">0 进桶 1  出桶 2 计量结束</param>
        private void OScale_EPCFormulaWriteComplete(int Flag)
        {
            try
            {
                // In auto mode the returned Flag decides which handshake to close. Flags 0 to 2
                // are the values ONS_WriteNextFormula forwards, and they turn the data-upload
                // request off. Flag 3 comes from the formula handshake and turns the formula
                // request off. ONS_ManualFormulaWrite passes 0. In manual mode the write is
                // confirmed by switching the manual download signal on.
                if (MachineRealTime.Auto)
                {
                    if (Flag == 0 || Flag == 1 || Flag == 2)
                    {
                        ArrayList ot = new ArrayList();
                        ot.Add("下一次计量配方写入完成");
                        Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                        if (OScale != null)
                        {
                            ArrayList ot111 = new ArrayList();
                            ot111.Add("获取数据上传RequestOFF");
                            Common.Log.GetIns().WriteReadmeLog(ot111, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                            OScale.MGetPLCRepuestHandshakeDataUploadRequestOFF();
                        }
                    }
                    else
                    {
                        ArrayList ot = new ArrayList();
                        ot.Add("机台1配方写入成功--自动");
                        Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
                        if (OScale != null)
                        {
                            OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                        }
                    }
                }
                else
                {
                    ArrayList ot = new ArrayList();
                    ot.Add("机台1配方写入成功--手动");
                    Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));


                    // The manual download signal is set on here. Its write confirmation reaches
                    // OScale_EManualSignalComplete, and ONS_ManualSignalTimeOutWrite turns it off.
                    ONS_ManualSignalWrite(1, true, ManualMeasuringSignal.DownloadManualFormulaSignal);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EPCFormulaHandShakeOffComplete
        /// </summary>
        private void OScale_EPCFormulaHandShakeOffComplete()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("机台1配方交握点OFF 成功");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.FormulaDownload));
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        #endregion

        #region 写配方和下次计量方向
        /// <summary>
        /// ONS_WriteNextFormula
        /// </summary>
        protected override void ONS_WriteNextFormula(List<FormulaDetailModel> ListFormulas, int InFlag, int ManualMeasuringFlag)
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add(string.Format("开始写入计量旗标{0},0 不进桶,1进桶 2 计量结束", InFlag));
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));
                // The list passed in is replaced by a fresh table built from QueueWorkBatchs.
                // InFlag travels with the write and comes back as Flag in
                // OScale_EPCFormulaWriteComplete.
                ListFormulas = OnFinishingFormula();
                OScale.MFormulaWrite(ListFormulas, InFlag, 0);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EPCDataUploadHandShakeOnComplete
        /// </summary>
        private void OScale_EPCDataUploadHandShakeOnComplete()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("数据交握点ON 成功,开始获取数据====================================================================");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                // Starts a fresh round. listDataUpLoads is emptied, then ONS_GetWeighting adds the
                // single pending entry that OnS_DataUpLoad marks complete.
                listDataUpLoads.Clear();
                ONS_GetWeighting();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EPCDataUploadComplete
        /// </summary>
        /// <param name="DicDoubleFlag"></param>
        /// <param name="dicValue"></param>
        private void OScale_EPCDataUploadComplete(DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("机台1获取数据成功");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                OnS_DataUpLoad(1, dicValue);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EPCDataUploadHandShakeOffComplete
        /// </summary>
        private void OScale_EPCDataUploadHandShakeOffComplete()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("数据交握点OFF 成功");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 获取称重
        /// </summary>
        protected override void ONS_GetWeighting()
        {
            try
            {
                // Title "1" is the line number as text, which OnS_DataUpLoad matches with
                // LineNo.ToString().
                listDataUpLoads.Add(new GetDataCompleteModel() { Title = "1", isSetComplete = false });
                if (OScale != null)
                {
                    ArrayList ot = new ArrayList();
                    ot.Add("开始获取磅秤1计量数据数据");
                    Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                    OScale.MGetWeighing();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OnS_DataUpLoad
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="dicValue"></param>
        protected override void OnS_DataUpLoad(int LineNo, Dictionary<int, double> dicValue)
        {
            try
            {
                lock (lockDataUpLoad)
                {
                    // An upload with no pending entry still updates weights, and it can still
                    // trigger the queue shift when nothing else is pending.
                    GetDataCompleteModel dc = listDataUpLoads.Where(t => t.Title == LineNo.ToString()).FirstOrDefault();
                    if (dc != null)
                        dc.isSetComplete = true;

                    foreach (int key in dicValue.Keys)
                    {
                        #region 更新重量
                        if (LineNo == 1)
                        {
                            // Keys are bucket numbers, and each weight goes to the batch on the
                            // scale found by ceiling division. For example, bucket 4 with two
                            // buckets per scale updates scale 2. Keys past the configured bucket
                            // count are ignored.
                            if (key <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                            {
                                int ScaleValue = (int)Math.Ceiling((double)key / systemSetting.EachScaleBucketNum);
                                OnL_UpdateQueueBucketWeighing(ScaleValue, key, dicValue[key]);
                            }
                        }
                        #endregion
                    }

                    // With no entry pending, the queue advances. The front batch, shown at the
                    // highest position, is recorded and dropped, and a new empty batch joins the
                    // back at position 1, so every other batch moves up one position. Queue length
                    // stays at ScaleNum.
                    if (listDataUpLoads.Where(iw => iw.isSetComplete == false).Count() == 0)
                    {
                        WorkBatch oWorkBatch = new WorkBatch();
                        oWorkBatch = QueueWorkBatchs.Dequeue();
                        OnBatchRecord(oWorkBatch);
                        WorkBatch oWorkBatch1 = new WorkBatch();
                        oWorkBatch1.isWeighing = false;
                        QueueWorkBatchs.Enqueue(oWorkBatch1);
                        // The next measuring flag is then chosen by the base logic from the new
                        // empty batch.
                        ONL_JudgeNextMeasuringFlag(oWorkBatch1);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 下一次计量方向
        /// </summary>
        /// <param name="nextMeasuringEnum"></param>
        protected override void ONS_WriteNextMeasuringFlag(NextMeasuringEnum nextMeasuringEnum)
        {
            try
            {
                ArrayList ot = new ArrayList();
                //当前计量方向
                ot.Add(string.Format("开始写入计量旗标{0}", TypeHelper.GetIns().GetDescription(nextMeasuringEnum)));
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));
                if (OScale != null)
                {
                    // The flag write is confirmed through OScale_EWriteNextFlagCompete, which then
                    // closes the data-upload handshake.
                    OScale.MNextMeasuringFlagWrite(nextMeasuringEnum);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EWriteNextFlagCompete
        /// </summary>
        private void OScale_EWriteNextFlagCompete()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("下一次计量旗标写入完成");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                if (OScale != null)
                {
                    ArrayList ot111 = new ArrayList();
                    ot111.Add("获取数据上传RequestOFF");
                    Common.Log.GetIns().WriteReadmeLog(ot111, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                    // A completed flag write ends the data-upload handshake, the same closing step
                    // as a next-formula write with flag 0 to 2.
                    OScale.MGetPLCRepuestHandshakeDataUploadRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        #endregion

        #region 更新计量桶及称重桶行为
        /// <summary>
        ///  ONS_TanksRealTime_MeasuringFlagChangeEvent
        /// </summary>
        /// <param name="MeasuringFlag"></param>
        /// <param name="BucketNo"></param>
        protected override void ONS_TanksRealTime_MeasuringFlagChangeEvent(bool MeasuringFlag, int BucketNo, object obj)
        {
            // Every measuring-flag change of a tank goes to OnS_UpdateWoBatchSetValue, which sets
            // the position's live setpoint and reads the actual amounts.
            OnS_UpdateWoBatchSetValue(MeasuringFlag, BucketNo);
        }

        /// <summary>
        /// OScale_EMeasuringSignalsRealTime
        /// </summary>
        /// <param name="RealTimeFlag"></param>
        /// <param name="dicValue"></param>
        private void OScale_EMeasuringSignalsRealTime(RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {
            try
            {
                // Each key is a tank number, and reflection finds its TankNotify_NO_nn property.
                // Only keys 1 to 24 are handled, and only up to ScaleNum × EachScaleBucketNum.
                Type type = TanksRealTime.GetType();
                PropertyInfo TypePropertyInfo = null;
                foreach (int itemKey in dicValue.Keys)
                {
                    switch (itemKey)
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
                                if (itemKey <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                {
                                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", itemKey));
                                }
                                // The property type check guards the cast below, so a property of
                                // another type with a matching name is skipped.
                                if (TypePropertyInfo != null && TypePropertyInfo.PropertyType.Name == "TankNotify")
                                {
                                    object classObj = TypePropertyInfo.GetValue(TanksRealTime, null);
                                    if (classObj != null)
                                    {
                                        TankNotify classWo = (TankNotify)classObj;
                                        classWo.MeasuringFlag = dicValue[itemKey];
                                    }
                                }
                                // Reset after every key. When the range check skips the lookup,
                                // the previous key's property would otherwise be reused and the
                                // wrong tank updated.
                                TypePropertyInfo = null;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_ESpeedRealValue
        /// </summary>
        /// <param name="DicDoubleFlag"></param>
        /// <param name="dicValue"></param>
        private void OScale_ESpeedRealValue(DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {
            try
            {
                Type type = TanksRealTime.GetType();
                PropertyInfo TypePropertyInfo = null;
                foreach (int itemKey in dicValue.Keys)
                {
                    switch (itemKey)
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
                                if (itemKey <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                {
                                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", itemKey));
                                }
                                if (TypePropertyInfo != null && TypePropertyInfo.PropertyType.Name == "TankNotify")
                                {
                                    object classObj = TypePropertyInfo.GetValue(TanksRealTime, null);
                                    if (classObj != null)
                                    {
                                        TankNotify classWo = (TankNotify)classObj;
                                        // Speeds arrive as doubles and are truncated to int, so
                                        // 12.9 becomes 12.
                                        classWo.Speed = (int)dicValue[itemKey];
                                    }
                                }
                                TypePropertyInfo = null;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OnS_UpdateTankState
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="Batch"></param>
        /// <param name="TankNo"></param>
        /// <param name="Flag"></param>
        protected virtual void OnS_UpdateTankState(string WorkOrderNo, int Batch, int TankNo, bool Flag)
        {
            try
            {
                TankNotify classWo = OnS_GetTankRealTime(TankNo);
                if (classWo != null)
                {
                    // Only a true flag stamps the work order and batch on the tank. A false flag
                    // leaves the last values in place.
                    if (Flag)
                    {
                        classWo.WorkOrderNO = WorkOrderNo;
                        classWo.Batch = Batch;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OnS_UpdateWoBatchSetValue
        /// </summary>
        /// <param name="MeasuringFlag">计量旗标</param>
        /// <param name="TankNo">桶号</param>
        protected virtual void OnS_UpdateWoBatchSetValue(bool MeasuringFlag, int TankNo)
        {
            try
            {
                // In auto mode the flag edges drive the position's live setpoint. A rising edge
                // shows the tank's setpoint ×1000; a falling edge clears it and requests the
                // measured and inching amounts from the device.
                if (MachineRealTime.Auto)
                {                    
                    // Tank to scale by ceiling division, as in the alarm handler. For example,
                    // tank 3 with two buckets per scale is scale 2.
                    int ScaleValue = (int)Math.Ceiling((double)TankNo / systemSetting.EachScaleBucketNum);
                    WorkBatch Workbatch = OnL_GetScaleWoBatch(ScaleValue);
                    WoBatchNotify Woda = OnL_GetWoBatchRealTime(ScaleValue);
                    if (Woda != null && Workbatch != null && Workbatch.listBucketFormulas != null)
                    {
                        OnS_UpdateTankState(Workbatch.WorkOrderNo, Workbatch.CurrentBatch, TankNo, MeasuringFlag);
                        if (!string.IsNullOrWhiteSpace(Workbatch.WorkOrderNo))
                        {
                            if (MeasuringFlag)
                            {
                                FormulaDetailModel formula = Workbatch.listBucketFormulas.Where(c => c.LineNo == 1 && c.ScaleConduitSerialNo == TankNo).FirstOrDefault();
                                if (formula != null)
                                {
                                    Woda.SetValue = formula.SetValue * 1000;
                                }
                            }
                            else
                            {
                                // The actual amounts are requested only on the falling edge, once
                                // measuring of that tank has stopped.
                                Woda.SetValue = 0;
                                OnS_GetTankActualValue(1, TankNo);
                            }
                        }
                    }
                }
                else
                {
                    // In manual mode the tank is stamped with an empty work order and batch 0 when
                    // the flag is true.
                    OnS_UpdateTankState("", 0, TankNo, MeasuringFlag);
                    if (!MeasuringFlag)
                    {
                        if (ManualScale != null)
                        {
                            // Only the falling edge of the manual scale's own tank matters. It
                            // drops the start signal and reads that tank's actual amounts.
                            if (TankNo == ManualScale.ScaleConduitSerialNo)
                            {
                                ONS_ManualSignalWrite(1, false, ManualMeasuringSignal.StartTheManualMeasurement);
                                OnS_GetTankActualValue(1, ManualScale.ScaleConduitSerialNo);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OnS_GetTankActualValue
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="TankNo"></param>
        protected virtual void OnS_GetTankActualValue(int LineNo, int TankNo)
        {
            try
            {
                // Issues two separate reads for the tank: the measured amount and the inching
                // amount.
                if (OScale != null)
                {
                    //获取计量量(计量实际量)
                    OScale.MMeasuringBucketWeighingRead(TankNo);
                    //获取寸动量(寸动实际量)
                    OScale.MInchWeighingRead(TankNo);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// ONS_TanksRealTime_MeasuringVibrate
        /// </summary>
        /// <param name="BucketNo"></param>
        protected override void ONS_TanksRealTime_MeasuringVibrate(int BucketNo, object obj)
        {
            try
            {
                if (OScale != null)
                {
                    // Forwards the vibrate request for this bucket straight to the device.
                    OScale.VibrateFlagWrite(BucketNo);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_ETankMeasuringComplete
        /// </summary>
        /// <param name="DicDoubleFlag"></param>
        /// <param name="dicValue"></param>
        private void OScale_ETankMeasuringComplete(DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {
            try
            {
                foreach (int itemKey in dicValue.Keys)
                {
                    // Keys are bucket numbers. Any key past the configured bucket count is logged
                    // and skipped without touching a batch.
                    if (itemKey > systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                    {
                        ArrayList ot = new ArrayList();
                        ot.Add(string.Format("机台1计量旗标逻辑错误,当前磅秤没有该桶{0}", itemKey));
                        Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                        continue;
                    }
                    // Measured amounts are recorded only in auto mode. In manual mode this event
                    // changes nothing.
                    if (MachineRealTime.Auto)
                    {
                        int ScaleValue = (int)Math.Ceiling((double)itemKey / systemSetting.EachScaleBucketNum);
                        WorkBatch Workbatch = OnL_GetScaleWoBatch(ScaleValue);
                        WoBatchNotify Woda = OnL_GetWoBatchRealTime(ScaleValue);
                        if (Woda != null && Workbatch != null && Workbatch.listBucketFormulas != null)
                        {
                            FormulaDetailModel formula = Workbatch.listBucketFormulas.Where(c => c.LineNo == 1 && c.ScaleConduitSerialNo == itemKey).FirstOrDefault();
                            if (formula != null)
                            {
                                // Conduits with a zero setpoint are not recorded, so their
                                // ActualValue is not updated.
                                if (formula.SetValue > 0)
                                {
                                    //实际计量算
                                    formula.ActualValue = (decimal)(double)dicValue[itemKey];
                                    // Running total for the position: every line-1 formula with a
                                    // serial up to this bucket, ×1000. With buckets 3 and 4 on
                                    // scale 2, finishing bucket 4 sums buckets 1 to 4 of that
                                    // batch.
                                    Woda.ActualTotalValue = (decimal)(double)Workbatch.listBucketFormulas.Where(c => c.LineNo == 1 && c.ScaleConduitSerialNo <= itemKey).Sum(s => s.ActualValue * 1000);
                                    //设定量在写配方计算 初始化写入

                                    WeighingRecordModel weighing = new WeighingRecordModel();
                                    WorkOrderElmeRenModel woElmeRen = new WorkOrderElmeRenModel();

                                    weighing.WorkOrderNo = Workbatch.WorkOrderNo;
                                    weighing.Batch = Workbatch.CurrentBatch;
                                    weighing.ChannelNo = formula.ConduitNo;
                                    weighing.MaterialNo = formula.MaterialNo;
                                    weighing.WeighingValue = (decimal)(double)dicValue[itemKey];

                                    woElmeRen.WorkOrderNo = Workbatch.WorkOrderNo;
                                    woElmeRen.Batch = Workbatch.CurrentBatch;
                                    woElmeRen.ChannelNo = formula.ConduitNo;
                                    woElmeRen.HGroup = "";
                                    // The Speed field distinguishes row kinds among the elmeren
                                    // rows: 5 here, while the inching handler writes 1104, 1204
                                    // and key + 10000.
                                    woElmeRen.Speed = 5;
                                    // The elmeren row stores the measured amount ×1000, while
                                    // the weighing record keeps it unscaled.
                                    woElmeRen.RealTimeValue = (decimal)(double)dicValue[itemKey] * 1000;

                                    //增加
                                    AddWorkOrderElmeRenModels(new List<WorkOrderElmeRenModel>() { woElmeRen });
                                    // The unscaled amount goes to the weighing record, next to the
                                    // ×1000 elmeren row.
                                    AddRealTimeWeighingRecord(weighing);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_ETankInchComplete
        /// </summary>
        /// <param name="BucketNo"></param>
        /// <param name="dicValue"></param>
        private void OScale_ETankInchComplete(int BucketNo, Dictionary<int, double> dicValue)
        {
            // Handles the inching result for one bucket. Keys 1, 2 and 3 of dicValue carry the
            // weight before inching, the weight after and InchTimes; every other key is stored as
            // an elmeren row with Speed = key + 10000. From these values it derives the flow per
            // pulse and tests it against the channel's history. It then updates the tank's
            // InchingSpeed and, for tanks in inching mode under auto, moves ThirdAngle by 0.0625.
            try
            {
                Type type = TanksRealTime.GetType();
                PropertyInfo TypePropertyInfo = TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", BucketNo));
                if (TypePropertyInfo.PropertyType.Name == "TankNotify")
                {
                    object classObj = TypePropertyInfo.GetValue(TanksRealTime, null);
                    if (classObj != null)
                    {
                        TankNotify classWo = (TankNotify)classObj;

                        // InchOn and InchOff are copied from the tank before anything below
                        // changes it, so they are the timings used for this inching run.
                        InchFlowHistoryModel inch = new InchFlowHistoryModel();
                        inch.InchOff = classWo.InchOff;
                        inch.InchOn = classWo.InchOn;
                        inch.ChannelNo = classWo.ChannelNo;

                        //生产跟踪 电流表处理
                        List<WorkOrderElmeRenModel> woElmeRens = new List<WorkOrderElmeRenModel>() { };


                        foreach (int itemKey in dicValue.Keys)
                        {
                            switch (itemKey)
                            {
                                case 1:
                                    inch.BeforeInching = (decimal)(double)dicValue[itemKey];
                                    break;
                                case 2:
                                    inch.AfterInching = (decimal)(double)dicValue[itemKey];
                                    break;
                                case 3:
                                    inch.InchTimes = (decimal)(double)dicValue[itemKey];
                                    break;
                                default:
                                    // HGroup joins the channel and the run start time to the
                                    // millisecond, so all rows of one run share a group key.
                                    woElmeRens.Add(new WorkOrderElmeRenModel()
                                    {
                                        HGroup = classWo.ChannelNo + "-" + classWo.RunStartTime.ToString("yyyy-MM-dd-HH-mm-ss-fff"),
                                        WorkOrderNo = classWo.WorkOrderNO,
                                        Batch = classWo.Batch,
                                        Speed = itemKey + 10000,
                                        ChannelNo = classWo.ChannelNo,
                                        RealTimeValue = (decimal)(double)dicValue[itemKey]
                                    });
                                    break;
                            }
                        }

                        //增加电流表历史数据
                        if (woElmeRens.Count > 0) AddWorkOrderElmeRenModels(woElmeRens);
                        // PartialTimes = ceiling(InchTimes ÷ (InchOn + InchOff)). EachInching =
                        // gain ÷ PartialTimes × (0.1 ÷ InchOn). For example, InchTimes 3 with on
                        // 0.5 and off 0.5 gives 3, and a gain of 0.006 gives 0.002 × 0.2 = 0.0004.
                        decimal PartialTimes = (inch.InchOff + inch.InchOn) != 0 ? Math.Ceiling(inch.InchTimes / (inch.InchOff + inch.InchOn)) : 0;
                        if (PartialTimes > 0 && ((inch.AfterInching - inch.BeforeInching) > 0) && inch.InchOn > 0)
                        {
                            // A zero cycle sum, no weight gain or a zero InchOn gives EachInching
                            // 0, which later leaves the learned speed untouched.
                            inch.EachInching = (inch.AfterInching - inch.BeforeInching) / PartialTimes * (0.1M / inch.InchOn);
                        }
                        else
                        {
                            inch.EachInching = 0;
                        }
                        // The inching sample is stored in the inching history whether or not it
                        // passes the checks below.
                        AddInchHistoryModel(inch);


                        //获取稳定值
                        DataSet ds = BFlow.GetSpeedElmeRenHistory(classWo.ChannelNo);
                        decimal Max = 0;
                        decimal Min = 0;
                        int Stable = 0;
                        decimal StableAVG0 = 0;
                        decimal StableAVG = 0;
                        decimal StableVar = 0;
                        decimal StableStDev = 0;
                        int StableCount1 = 0;
                        bool StableStandard = false;
                        bool StableStandard1 = false;
                        decimal StableStDev1 = 0;
                        decimal StableVar1 = 0;
                        decimal StableAVG1 = 0;

                        // Channel history rows, all with Speed 4: type 0 holds samples accepted
                        // below, type 10 holds recent samples ranked by DenseRank, and type 2
                        // holds recorded InchTimes. An empty DataSet leaves every statistic at 0,
                        // so the sample is treated as the channel's first.
                        if (ds.Tables.Count > 0)
                        {
                            // Stable counts type-0 samples. StableCount1 counts type-10 samples
                            // with DenseRank up to 5.
                            Stable = int.Parse(ds.Tables[0].Compute("count(ParameterData)", string.Format("ChannelNo='{0}' and  ParameterType=0 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                            StableCount1 = int.Parse(ds.Tables[0].Compute("count(ParameterData)", string.Format("ChannelNo='{0}'   and DenseRank<=5 and ParameterType=10 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                            if (Stable > 0)
                            {
                                // StableAVG0 is the mean before the new sample joins. It becomes
                                // the inching speed if the sample is rejected.
                                StableAVG0 = decimal.Parse(ds.Tables[0].Compute("avg(ParameterData)", string.Format("ChannelNo='{0}' and  ParameterType=0 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                                // The new value goes only into the in-memory table, so the mean
                                // and spread below include it. What gets stored is sent later
                                // through AddSpeedElmeRenHistory.
                                DataRow dr = ds.Tables[0].NewRow();
                                dr["DenseRank"] = 0;
                                dr["ChannelNo"] = classWo.ChannelNo;
                                dr["ParameterType"] = 0;
                                dr["Speed"] = 4;
                                dr["ParameterData"] = inch.EachInching;
                                dr["ValidFlag"] = 1;
                                ds.Tables[0].Rows.Add(dr);
                                try
                                {
                                    StableAVG = decimal.Parse(ds.Tables[0].Compute("avg(ParameterData)", string.Format("ChannelNo='{0}' and  ParameterType=0 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                                    StableVar = decimal.Parse(ds.Tables[0].Compute("var(ParameterData)", string.Format("ChannelNo='{0}' and  ParameterType=0 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                                    StableStDev = decimal.Parse(ds.Tables[0].Compute("StDev(ParameterData)", string.Format("ChannelNo='{0}' and  ParameterType=0 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                                    // Accepted when the new sample lies strictly within one
                                    // standard deviation of a mean that includes it. For example,
                                    // mean 0.0005 with a spread of 0.0001 accepts 0.00055 and
                                    // rejects 0.0007.
                                    if ((StableStDev + StableAVG) > inch.EachInching && (StableAVG - StableStDev) < inch.EachInching)
                                    {
                                        StableStandard1 = true;
                                    }
                                }
                                catch (Exception ex)
                                {

                                    // A failed statistic leaves StableStandard1 false, so the
                                    // sample moves on to the second test.
                                    Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
                                }
                            }
                            // The second test runs only when exactly five recent samples exist.
                            // The new row, with DenseRank 0, passes the same filter, so six values
                            // form the mean and spread.
                            if (StableCount1 == 5)
                            {
                                DataRow dr = ds.Tables[0].NewRow();
                                dr["DenseRank"] = 0;
                                dr["ChannelNo"] = classWo.ChannelNo;
                                dr["ParameterType"] = 10;
                                dr["Speed"] = 4;
                                dr["ParameterData"] = inch.EachInching;
                                // ValidFlag is only set on this in-memory row. The stored type-10
                                // row is added later with its own flag.
                                dr["ValidFlag"] = 0;
                                ds.Tables[0].Rows.Add(dr);
                                try
                                {
                                    StableAVG1 = decimal.Parse(ds.Tables[0].Compute("avg(ParameterData)", string.Format("ChannelNo='{0}'  and DenseRank<=5 and ParameterType=10 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                                    StableVar1 = decimal.Parse(ds.Tables[0].Compute("var(ParameterData)", string.Format("ChannelNo='{0}'  and DenseRank<=5 and ParameterType=10 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                                    StableStDev1 = decimal.Parse(ds.Tables[0].Compute("StDev(ParameterData)", string.Format("ChannelNo='{0}'  and DenseRank<=5 and ParameterType=10 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                                    if ((StableStDev1 + StableAVG1) > inch.EachInching && (StableAVG1 - StableStDev1) < inch.EachInching)
                                    {
                                        StableStandard = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
                                }
                            }
                            // Max and Min of the recorded InchTimes bound the band for the angle
                            // adjustment further down. Both stay 0 when no such rows exist.
                            if (int.Parse(ds.Tables[0].Compute("count(ParameterData)", string.Format("ChannelNo='{0}' and  ParameterType=2 and Speed={1}", classWo.ChannelNo, 4)).ToString()) > 0)
                            {
                                Max = decimal.Parse(ds.Tables[0].Compute("max(ParameterData)", string.Format("ChannelNo='{0}' and  ParameterType=2 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                                Min = decimal.Parse(ds.Tables[0].Compute("min(ParameterData)", string.Format("ChannelNo='{0}' and  ParameterType=2 and Speed={1}", classWo.ChannelNo, 4)).ToString());
                            }
                        }

                        //更新
                        List<SpeedElmeRenHistoryModel> speedElmeRenHistoryModels = new List<SpeedElmeRenHistoryModel>();
                        // PrevInchingSpeed always holds the raw latest sample, even a rejected or
                        // zero one.
                        classWo.PrevInchingSpeed = inch.EachInching;
                        // A zero sample adds no type-0 or type-10 rows, leaves InchingSpeed
                        // unchanged and writes no tracking rows.
                        if (inch.EachInching != 0)
                        {
                            bool InchingSpeedWrite = true;
                            // First sample for the channel. It is taken as is and stored as both a
                            // type-0 and a type-10 row.
                            if (Stable == 0)
                            {
                                //增加每转寸动流量 比重数据
                                speedElmeRenHistoryModels.Add(new SpeedElmeRenHistoryModel()
                                {
                                    ChannelNo = classWo.ChannelNo,
                                    ParameterType = 0,
                                    Speed = 4,
                                    ParameterData = inch.EachInching,
                                    ValidFlag = true
                                });
                                speedElmeRenHistoryModels.Add(new SpeedElmeRenHistoryModel()
                                {
                                    ChannelNo = classWo.ChannelNo,
                                    ParameterType = 10,
                                    Speed = 4,
                                    ParameterData = inch.EachInching,
                                    ValidFlag = true
                                });
                                // With no history, speed and inertia both become the sample
                                // itself.
                                classWo.InchingSpeed = inch.EachInching;
                                classWo.InchingInertia = inch.EachInching;
                            }
                            else
                            {
                                // Passing either test stores the sample as valid under both types
                                // and sets speed and inertia to StableAVG, the mean including it.
                                if (StableStandard1)
                                {
                                    //增加每转寸动流量 比重数据
                                    speedElmeRenHistoryModels.Add(new SpeedElmeRenHistoryModel()
                                    {
                                        ChannelNo = classWo.ChannelNo,
                                        ParameterType = 0,
                                        Speed = 4,
                                        ParameterData = inch.EachInching,
                                        ValidFlag = true
                                    });
                                    speedElmeRenHistoryModels.Add(new SpeedElmeRenHistoryModel()
                                    {
                                        ChannelNo = classWo.ChannelNo,
                                        ParameterType = 10,
                                        Speed = 4,
                                        ParameterData = inch.EachInching,
                                        ValidFlag = true
                                    });
                                    classWo.InchingSpeed = StableAVG;
                                    classWo.InchingInertia = StableAVG;
                                }
                                else
                                {
                                    if (StableStandard)
                                    {
                                        //增加每转寸动流量 比重数据
                                        speedElmeRenHistoryModels.Add(new SpeedElmeRenHistoryModel()
                                        {
                                            ChannelNo = classWo.ChannelNo,
                                            ParameterType = 0,
                                            Speed = 4,
                                            ParameterData = inch.EachInching,
                                            ValidFlag = true
                                        });
                                        speedElmeRenHistoryModels.Add(new SpeedElmeRenHistoryModel()
                                        {
                                            ChannelNo = classWo.ChannelNo,
                                            ParameterType = 10,
                                            Speed = 4,
                                            ParameterData = inch.EachInching,
                                            ValidFlag = true
                                        });
                                        classWo.InchingSpeed = StableAVG;
                                        classWo.InchingInertia = StableAVG;
                                    }
                                    else
                                    {
                                        // Rejected: only a type-10 row flagged invalid is stored,
                                        // and the speed falls back to the mean before this sample.
                                        speedElmeRenHistoryModels.Add(new SpeedElmeRenHistoryModel()
                                        {
                                            ChannelNo = classWo.ChannelNo,
                                            ParameterType = 10,
                                            Speed = 4,
                                            ParameterData = inch.EachInching,
                                            ValidFlag = false
                                        });
                                        classWo.InchingSpeed = StableAVG0;
                                        classWo.InchingInertia = StableAVG0;
                                        InchingSpeedWrite = false;
                                    }
                                }
                            }
                            // Tracking rows: Speed 1104 holds the sample, and Speed 1204 holds 1
                            // when it was accepted and 0 when rejected.
                            List<WorkOrderElmeRenModel> wor = new List<WorkOrderElmeRenModel>();
                            wor.Add(new WorkOrderElmeRenModel()
                            {
                                HGroup = classWo.ChannelNo + "-" + classWo.RunStartTime.ToString("yyyy-MM-dd-HH-mm-ss-fff"),
                                WorkOrderNo = classWo.WorkOrderNO,
                                Batch = classWo.Batch,
                                Speed = 1104,
                                ChannelNo = classWo.ChannelNo,
                                RealTimeValue = inch.EachInching
                            });
                            wor.Add(new WorkOrderElmeRenModel()
                            {
                                HGroup = classWo.ChannelNo + "-" + classWo.RunStartTime.ToString("yyyy-MM-dd-HH-mm-ss-fff"),
                                WorkOrderNo = classWo.WorkOrderNO,
                                Batch = classWo.Batch,
                                Speed = 1204,
                                ChannelNo = classWo.ChannelNo,
                                RealTimeValue = InchingSpeedWrite ? 1 : 0
                            });
                            AddWorkOrderElmeRenModels(wor);

                            // The learned InchingSpeed is saved as a machine parameter for this
                            // channel with the fixed corp and machine identifiers shown.
                            MachineVATParametersModel entity = new MachineVATParametersModel();
                            entity.ChannelNo = classWo.ChannelNo;
                            entity.Corp = "A1";
                            entity.InchingSpeed = classWo.InchingSpeed;
                            entity.MachineCode = 1;
                            entity.MachineID = 1;
                            BFlow.UpdateMachineVATParameters(entity, true);
                        }
                        // Angle tuning applies only to tanks that OnFinishingFormula put in
                        // inching mode (InchM), and only in auto.
                        if (classWo.InchM && MachineRealTime != null && MachineRealTime.Auto)
                        {
                            // Threshold = InchingTime × (InchOn + InchOff), for example 3 × (0.5 +
                            // 0.5) = 3. An InchTimes below it raises ThirdAngle. An InchTimes at
                            // or above (Max − Min) + threshold lowers it, but only when Max and
                            // Min are non-zero and a test passed. With Max 5 and Min 3 that bound
                            // is 5.
                            decimal InchInertiaValue = classWo.InchingTime * (classWo.InchOn + classWo.InchOff);
                            if (inch.InchTimes < InchInertiaValue)
                            {
                                //首次寸动流量 减少角度
                                classWo.ThirdAngle = classWo.ThirdAngle + 0.0625M;
                            }
                            else
                            {
                                if (Max != 0 && Min != 0 && (StableStandard1 || StableStandard))
                                {
                                    if (inch.InchTimes < ((Max - Min) + InchInertiaValue))
                                    {
                                    }
                                    else
                                    {
                                        //出现超差 添加角度
                                        classWo.ThirdAngle = classWo.ThirdAngle - 0.0625M;
                                    }
                                }
                            }
                            // InchTimes is stored as type 2, which feeds Max and Min next time.
                            // The new ThirdAngle is stored as type 11 with Speed 3.
                            speedElmeRenHistoryModels.Add(new SpeedElmeRenHistoryModel()
                            {
                                ChannelNo = classWo.ChannelNo,
                                ParameterType = 2,
                                Speed = 4,
                                ValidFlag = true,
                                ParameterData = inch.InchTimes
                            });
                            speedElmeRenHistoryModels.Add(new SpeedElmeRenHistoryModel()
                            {
                                ChannelNo = classWo.ChannelNo,
                                ParameterType = 11,
                                Speed = 3,
                                ValidFlag = true,
                                ParameterData = classWo.ThirdAngle
                            });
                        }
                        //添加
                        if (speedElmeRenHistoryModels.Count > 0)
                        {
                            // All history rows from this call are written in one batch, and only
                            // when at least one exists.
                            BFlow.AddSpeedElmeRenHistory(speedElmeRenHistoryModels);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EAlarmRealTime
        /// </summary>
        /// <param name="RealTimeFlag"></param>
        /// <param name="dicValue"></param>
        private void OScale_EAlarmRealTime(RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {
            try
            {
                //BucketAlarm_NO_01
                Type type = Alarm.GetType();//BucketAlarm_NO_01
                // Key ranges select the target: 1–24 bucket timeout; 101–124 bucket
                // over-tolerance, set on both the alarm and the tank; 201–212 weight check;
                // 301–312 motor overload; 401–412 abnormal; 501–512 stable timeout; 601–624 below
                // low level; 1001–1016 machine alarms; 2001 the PC alarm.
                Type typeTank = TanksRealTime.GetType();//TankNotify_NO_01
                PropertyInfo TypePropertyInfo = null;
                PropertyInfo TypePropertyInfoTank = null;
                foreach (int itemKey in dicValue.Keys)
                {
                    switch (itemKey)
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
                                // Keys past the configured bucket count leave TypePropertyInfo
                                // null, so nothing is set. The reset after each key keeps that
                                // true for the next key.
                                if (itemKey <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                {
                                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", itemKey));
                                }
                                if (TypePropertyInfo != null)
                                {
                                    { //BucketAlarm_NO_01 计量超时
                                        object classObj = TypePropertyInfo.GetValue(Alarm, null);
                                        if (classObj != null)
                                        {
                                            BucketAlarm classWo = (BucketAlarm)classObj;
                                            classWo.MeteringTimeout = dicValue[itemKey];
                                        }
                                    }
                                }
                                // Reset so the next key cannot reuse this bucket's property when
                                // its own range check fails.
                                TypePropertyInfo = null;
                                break;
                            }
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
                                // itemKey − 100 is the bucket number, so key 103 addresses bucket
                                // 3 in both Alarm and TanksRealTime.
                                if (itemKey - 100 <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                {
                                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", itemKey - 100));
                                    TypePropertyInfoTank = typeTank.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", itemKey - 100));
                                }
                                if (TypePropertyInfo != null)
                                {
                                    { //BucketAlarm_NO_01 计量超差
                                        object classObj = TypePropertyInfo.GetValue(Alarm, null);
                                        if (classObj != null)
                                        {
                                            BucketAlarm classWo = (BucketAlarm)classObj;
                                            classWo.MeteringOverproof = dicValue[itemKey];
                                        }
                                    }
                                }
                                { //TankNotify_NO_01 计量超差
                                    if (TypePropertyInfoTank != null && TypePropertyInfoTank.PropertyType.Name == "TankNotify")
                                    {
                                        object classObj = TypePropertyInfoTank.GetValue(TanksRealTime, null);
                                        if (classObj != null)
                                        {
                                            TankNotify classWo = (TankNotify)classObj;
                                            // The over-tolerance bit is mirrored onto the tank
                                            // model as well as the alarm model.
                                            classWo.MeteringOverproof = dicValue[itemKey];
                                        }
                                    }
                                }
                                TypePropertyInfo = null;
                                TypePropertyInfoTank = null;
                                break;
                            }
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
                                // Scale alarms subtract their hundred offset and are limited to
                                // ScaleNum, so key 202 addresses scale 2.
                                if (itemKey - 200 <= systemSetting.ScaleNum)
                                {
                                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", itemKey - 200));
                                }
                                if (TypePropertyInfo != null)
                                {  //ScaleAlarm_NO_01 称量超差 
                                    object classObj = TypePropertyInfo.GetValue(Alarm, null);
                                    if (classObj != null)
                                    {
                                        ScaleAlarm classWo = (ScaleAlarm)classObj;
                                        classWo.WeightCheckingOverproof = dicValue[itemKey];
                                    }
                                }
                                TypePropertyInfo = null;
                                break;
                            }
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
                                if (itemKey - 300 <= systemSetting.ScaleNum)
                                {
                                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", itemKey - 300));
                                }
                                if (TypePropertyInfo != null)
                                {
                                    { //ScaleAlarm_NO_01 电机过载 
                                        object classObj = TypePropertyInfo.GetValue(Alarm, null);
                                        if (classObj != null)
                                        {
                                            ScaleAlarm classWo = (ScaleAlarm)classObj;
                                            classWo.MotorOverload = dicValue[itemKey];
                                        }
                                    }
                                }
                                TypePropertyInfo = null;
                                break;
                            }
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
                                if (itemKey - 400 <= systemSetting.ScaleNum)
                                {
                                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", itemKey - 400));
                                }
                                if (TypePropertyInfo != null)
                                {
                                    { //ScaleAlarm_NO_01 异常 
                                        object classObj = TypePropertyInfo.GetValue(Alarm, null);
                                        if (classObj != null)
                                        {
                                            ScaleAlarm classWo = (ScaleAlarm)classObj;
                                            classWo.Abnormal = dicValue[itemKey];
                                        }
                                    }
                                }
                                TypePropertyInfo = null;
                                break;
                            }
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
                                if (itemKey - 500 <= systemSetting.ScaleNum)
                                {
                                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", itemKey - 500));
                                }
                                if (TypePropertyInfo != null)
                                {
                                    { //ScaleAlarm_NO_01 稳定搜索超时 
                                        object classObj = TypePropertyInfo.GetValue(Alarm, null);
                                        if (classObj != null)
                                        {
                                            ScaleAlarm classWo = (ScaleAlarm)classObj;
                                            classWo.StableTimeOut = dicValue[itemKey];
                                        }
                                    }
                                }
                                TypePropertyInfo = null;
                                break;
                            }
                        case 601:
                        case 602:
                        case 603:
                        case 604:
                        case 605:
                        case 606:
                        case 607:
                        case 608:
                        case 609:
                        case 610:
                        case 611:
                        case 612:
                        case 613:
                        case 614:
                        case 615:
                        case 616:
                        case 617:
                        case 618:
                        case 619:
                        case 620:
                        case 621:
                        case 622:
                        case 623:
                        case 624:
                            {
                                if (itemKey - 600 <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                {
                                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", itemKey - 600));
                                }
                                if (TypePropertyInfo != null)
                                { //BucketAlarm_NO_01 低于下限  
                                    object classObj = TypePropertyInfo.GetValue(Alarm, null);
                                    if (classObj != null)
                                    {
                                        BucketAlarm classWo = (BucketAlarm)classObj;
                                        classWo.BelowLowLevel = dicValue[itemKey];
                                    }
                                }
                                TypePropertyInfo = null;
                                break;
                            }

                        //System_Alarm              
                        case 1001:
                            // Machine-wide alarms map one key each onto MachineAlarm_NO_01.
                            // AbnormalLifting here is the flag that ONS_Pause checks before
                            // resuming.
                            Alarm.MachineAlarm_NO_01.EmergencyStop = dicValue[itemKey];
                            break;
                        case 1002:
                            Alarm.MachineAlarm_NO_01.AbnormalLifting = dicValue[itemKey];
                            break;
                        case 1003:
                            Alarm.MachineAlarm_NO_01.TotalWeightOverproof = dicValue[itemKey];
                            break;
                        case 1004:
                            Alarm.MachineAlarm_NO_01.PLC_Communication_PLC = dicValue[itemKey];
                            break;
                        case 1005:
                            Alarm.MachineAlarm_NO_01.MotorOverload = dicValue[itemKey];
                            break;
                        case 1006:
                            Alarm.MachineAlarm_NO_01.BarrelInsufficient = dicValue[itemKey];
                            break;
                        case 1007:
                            Alarm.MachineAlarm_NO_01.BarrelDischarge = dicValue[itemKey];
                            break;
                        case 1008:
                            Alarm.MachineAlarm_NO_01.DeliveryLocation = dicValue[itemKey];
                            break;
                        case 1009:
                            Alarm.MachineAlarm_NO_01.ManualIllegal = dicValue[itemKey];
                            break;
                        case 1010:
                            Alarm.MachineAlarm_NO_01.FailureBarrel = dicValue[itemKey];
                            break;
                        case 1011:
                            Alarm.MachineAlarm_NO_01.ConveyorOverload = dicValue[itemKey];
                            break;
                        case 1012:
                            Alarm.MachineAlarm_NO_01.RollerConveyorOverload = dicValue[itemKey];
                            break;
                        case 1013:
                            Alarm.MachineAlarm_NO_01.AbnormalRollerConveyorOverload = dicValue[itemKey];
                            break;
                        case 1014:
                            Alarm.MachineAlarm_NO_01.TroubleshootingPushRodCylinder = dicValue[itemKey];
                            break;
                        case 1015:
                            Alarm.MachineAlarm_NO_01.StackingTimeout = dicValue[itemKey];
                            break;
                        case 1016:
                            Alarm.MachineAlarm_NO_01.Bucketout = dicValue[itemKey];
                            break;
                        //PC_Alarm              
                        case 2001:
                            // The PC alarm flag is read back from the device here, while
                            // ONS_WriteAlarm writes it.
                            Alarm.PCAlarm = dicValue[itemKey];
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EScaleRealValue
        /// </summary>
        /// <param name="DicDoubleFlag"></param>
        /// <param name="dicValue"></param>
        private void OScale_EScaleRealValue(DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {
            try
            {
                WoBatchNotify classWo1 = null;
                TankNotify classWo2 = null;
                TankNotify classWo3 = null;
                foreach (int itemKey in dicValue.Keys)
                {
                    // Keys are scale numbers. Each value goes to the position and to tanks 2k − 1
                    // and 2k, so scale 2 updates tanks 3 and 4. Keys past ScaleNum are skipped.
                    if (itemKey > systemSetting.ScaleNum) continue;
                    classWo1 = OnL_GetWoBatchRealTime(itemKey);
                    classWo2 = OnS_GetTankRealTime(itemKey * 2 - 1);
                    classWo3 = OnS_GetTankRealTime(itemKey * 2);
                    if (classWo1 != null)
                    {
                        classWo1.ScaleRealValue = (decimal)(double)dicValue[itemKey];
                    }
                    if (classWo2 != null)
                    {
                        classWo2.ScaleRealValue = (decimal)(double)dicValue[itemKey];
                    }
                    if (classWo3 != null)
                    {
                        classWo3.ScaleRealValue = (decimal)(double)dicValue[itemKey];
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EControlRealValue
        /// </summary>
        /// <param name="RealTimeFlag"></param>
        /// <param name="dicValue"></param>
        private void OScale_EControlRealValue(RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {
            try
            {
                foreach (int itemKey in dicValue.Keys)
                {
                    // Fixed keys carry machine state bits onto MachineRealTime. Auto set here
                    // decides the auto or manual branches in the formula, measuring and inching
                    // handlers.
                    switch (itemKey)
                    {
                        #region System设定值
                        case 51://系統啟動
                            MachineRealTime.Pause = dicValue[itemKey];
                            break;
                        case 37://手動計量
                            MachineRealTime.ManualMeasurement = dicValue[itemKey];
                            break;
                        case 34://自動計量
                            MachineRealTime.Measurement = dicValue[itemKey];
                            break;
                        case 55://自動旗標
                            MachineRealTime.Auto = dicValue[itemKey];
                            break;
                        case 56://手動旗標
                            MachineRealTime.Manual = dicValue[itemKey];
                            break;
                        case 70://機台上下到位表示燈
                            MachineRealTime.PlatformUp = dicValue[itemKey];
                            break;
                        case 71://機台上下下限表示燈
                            MachineRealTime.PlatformDn = dicValue[itemKey];
                            break;
                        case 72://全流動盲流寸動表示燈
                            MachineRealTime.ConveyorJogLight = dicValue[itemKey];
                            break;
                        #endregion
                        #region 桶閉鎖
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
                                // Keys 1001 to 1024 are bucket locks, with bucket = key − 1000,
                                // limited to the configured bucket count.
                                if (itemKey - 1000 <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                {
                                    TankNotify classWo = OnS_GetTankRealTime(itemKey - 1000);
                                    if (classWo != null)
                                    {
                                        classWo.BucketNoLock = dicValue[itemKey];
                                    }
                                }
                                break;
                            }
                            #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EConnectionRealTime
        /// </summary>
        /// <param name="RealTimeFlag"></param>
        /// <param name="dicValue"></param>
        private void OScale_EConnectionRealTime(RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {
            try
            {
                switch (RealTimeFlag)
                {
                    case RealTimeFlagEnum.PCConnection:
                        break;
                    case RealTimeFlagEnum.PLCConnection:
                        // An empty dictionary yields a default pair whose Value is false, so
                        // missing data reads as a PLC error. PC connection updates are ignored.
                        MachineRealTime.PLCError = !dicValue.FirstOrDefault().Value;
                        break;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        #endregion

        #region 其他
        /// <summary>
        /// ONS_DeviceSystemState
        /// </summary>
        /// <param name="isState"></param>
        protected override void ONS_DeviceSystemState(bool isState)
        {
            try
            {

            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// ONS_SystemAM
        /// </summary>
        /// <param name="AM">手动标识 false=自动 true=手动</param>
        public override void ONS_SystemAM(bool AM)
        {
            try
            {
                if (OScale != null)
                {
                    OScale.MAuto_Maunal(AM);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="Pause"></param>
        public override void ONS_Pause(bool Pause)
        {
            try
            {
                if (OScale != null)
                {
                    if (Pause)
                    {
                        // Pausing is always forwarded to the device.
                        OScale.MPause(Pause);
                    }
                    else
                    {
                        // Resuming is held back while the abnormal-lifting alarm is still set,
                        // matching the pause issued in Alarm_AbnormalLiftingEvent.
                        if (!Alarm.MachineAlarm_NO_01.AbnormalLifting)
                        {
                            OScale.MPause(Pause);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EResetInLoadComplete
        /// </summary>
        private void OScale_EResetInLoadComplete()
        {
            ONS_ResetInLoadComplete(1);
        }

        /// <summary>
        /// OnS_SystemRestart
        /// </summary>
        public override void OnS_SystemRestart()
        {
            try
            {
                listResets.Clear();
                if (OScale != null)
                {
                    OScale.MSystemRestart();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 系统重启成功
        /// </summary>
        protected override void OnS_SystemRestartComplete()
        {
            base.OnS_SystemRestartComplete();
        }

        /// <summary>
        /// OScale_ESystemRestartCompete
        /// </summary>
        private void OScale_ESystemRestartCompete()
        {
            try
            {
                // The entry is added before MControlReset is requested, so the reset completion
                // finds something to mark.
                listResets.Add(new ResetInitLoadCompleteModel() { LineNo = 1, IsComplete = false });
                OnS_SystemRestartComplete();
                if (OScale != null)
                {
                    // The control reset is requested only after the base restart handling has run.
                    OScale.MControlReset();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EControlResetCompete
        /// </summary>
        private void OScale_EControlResetCompete()
        {
            try
            {
                ONS_LineControlResetComplete(1);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        /// <summary>
        /// Serialises completion marking, so two completions cannot both see a pending entry and
        /// skip the joint reset.
        /// </summary>
        protected object LockLineControlReset = new object();
        /// <summary>
        /// 联机控制复位
        /// </summary>
        protected virtual void ONS_LineControlResetComplete(int LineNO)
        {
            try
            {
                lock (LockLineControlReset)
                {
                    //改变状态
                    ResetInitLoadCompleteModel resetInfo = listResets.Where(t => t.LineNo == LineNO).FirstOrDefault();
                    if (resetInfo != null)
                    {
                        resetInfo.IsComplete = true;
                    }
                    // With every entry complete, or with the list empty, the joint reset
                    // completes.
                    if (listResets.Where(iw => iw.IsComplete == false).Count() == 0)
                    {
                        ONS_ControlResetComplete();
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 联机主动复位成功
        /// </summary>
        protected override void ONS_ControlResetComplete()
        {
            try
            {
                base.ONS_ControlResetComplete();
                // The scale itself is reset after the base completion handling.
                OScale.MScaleReset();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// ONS_WriteAlarm
        /// </summary>
        protected override void ONS_WriteAlarm(bool Alarm)
        {
            try
            {
                if (OScale != null)
                {
                    // Writes the PC alarm flag to the device. Its state comes back as key 2001 in
                    // OScale_EAlarmRealTime.
                    OScale.MPCAlarmWrite(Alarm);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// ONS_ShowFactoryConfig
        /// </summary>
        /// <param name="Lanaguage"></param>
        /// <param name="listWordCodeGroupModels"></param>
        public override void ONS_ShowFactoryConfig(string Lanaguage, List<WordCodeGroupModel> listWordCodeGroupModels)
        {
            try
            {
                //加载FactoryConfigBase
                factoryConfigBase = new FactoryConfigBase(ONS_GetFactorySettingGroups(), Lanaguage, systemSetting, listWordCodeGroupModels);
                // The dialog's save and tab events go to the same ONS_SF_* methods the system
                // dialog uses, each of which starts its own device task.
                factoryConfigBase.SaveBoolenValue += new FactoryConfigBase.SaveBoolenValueEventArgs(factoryConfigBase_SaveBoolenValue);
                factoryConfigBase.SaveDoubleValue += new FactoryConfigBase.SaveDoubleValueEventArgs(factoryConfigBase_SaveDoubleValue);
                factoryConfigBase.TagSelected += new FactoryConfigBase.TagSelectedEventArgs(factoryConfigBase_TagSelected);
                factoryConfigBase.LicenseEvent += new FactoryConfigBase.CustomActionEventArgs(factoryConfigBase_LicenseEvent);
                // Modal, so this method returns only when the dialog closes, but handlers can
                // still run while it is open.
                factoryConfigBase.ShowDialog();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        private void factoryConfigBase_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                ONS_SF_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        private void factoryConfigBase_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                ONS_SF_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        private void factoryConfigBase_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                ONS_SF_TagSelected(LineNo, SystemSettingType);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        private string factoryConfigBase_LicenseEvent(object obj)
        {
            return ONS_LicenseEvent();
        }

        /// <summary>
        /// ONS_ShowSystemConfig
        /// </summary>
        /// <param name="Lanaguage"></param>
        /// <param name="listWordCodeGroupModels"></param>
        public override void ONS_ShowSystemConfig(string Lanaguage, List<WordCodeGroupModel> listWordCodeGroupModels)
        {
            try
            {
                //加载SystemConfigBase
                systemConfigBase = new SystemConfigBase(ONS_GetSystemSettingGroups(), Lanaguage, systemSetting, listWordCodeGroupModels);
                systemConfigBase.SaveBoolenValue += new SystemConfigBase.SaveBoolenValueEventArgs(systemConfigBase_SaveBoolenValue);
                systemConfigBase.SaveDoubleValue += new SystemConfigBase.SaveDoubleValueEventArgs(systemConfigBase_SaveDoubleValue);
                systemConfigBase.TagSelected += new SystemConfigBase.TagSelectedEventArgs(systemConfigBase_TagSelected);
                // Changing system settings triggers doGetMSWeightParamsEvent through
                // systemConfigBase_ModifySystemConfig.
                systemConfigBase.ModifySystemConfig += new SystemConfigBase.delModifyFactoryConfig(systemConfigBase_ModifySystemConfig);
                systemConfigBase.ShowDialog();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        private void systemConfigBase_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                ONS_SF_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        private void systemConfigBase_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                ONS_SF_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        private void systemConfigBase_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                ONS_SF_TagSelected(LineNo, SystemSettingType);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        private void systemConfigBase_ModifySystemConfig()
        {
            try
            {
                // Runs in the base class when the system dialog reports a change.
                doGetMSWeightParamsEvent();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 获取工厂配置
        /// </summary>
        protected override List<SystemSettingGroup> ONS_GetFactorySettingGroups()
        {
            List<SystemSettingGroup> listGroup = new List<SystemSettingGroup>();
            try
            {
                SystemSettingGroup group;
                SystemSettingItem item;
                // Only the BlankingWay, MachineType and EmptyMachine groups of the device channel
                // are offered. Each item keeps its name as word code and carries its ClientHandle
                // and decimal places.
                foreach (Group<Item> ig in IDeviceChannel.ListItems)
                {
                    //固定点
                    switch (ig.Name)
                    {
                        case "BlankingWay"://下料地点(进桶方式&&开门方式.默认false)
                        case "MachineType"://机种类型
                        case "EmptyMachine"://清零
                            group = new SystemSettingGroup();
                            group.LineNo = 1;
                            group.Name = ig.Name;
                            group.ListItems = new List<SystemSettingItem>();
                            foreach (Item si in ig.ListItems)
                            {
                                item = new SystemSettingItem();
                                item.WordCode = si.Name;
                                item.Name = si.Name;
                                item.DecimalDigit = si.DecimalDigit;
                                item.ClientHandle = si.ClientHandle;
                                group.ListItems.Add(item);
                            }
                            listGroup.Add(group);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
            // An exception, for example a null IDeviceChannel, returns whatever groups were built
            // so far.
            return listGroup;
        }

        /// <summary>
        /// 获取系统配置参数 字符 整数
        /// </summary>
        protected override List<SystemSettingGroup> ONS_GetSystemSettingGroups()
        {
            List<SystemSettingGroup> listGroup = new List<SystemSettingGroup>();
            try
            {
                SystemSettingGroup group;
                SystemSettingItem item;
                // The system dialog is limited to the vibration, measuring-timeout and
                // other-parameter groups, the same four types OScale_EGetDoubleParameterComplete
                // refreshes.
                foreach (Group<Item> ig in IDeviceChannel.ListItems)
                {
                    //固定点
                    switch (ig.Name)
                    {
                        case "VibrationOpen"://振动开
                        case "VibrationClose"://振动关
                        case "MeasuringTimeout"://计量超时
                        case "OtherSystemParameter"://其他参数
                            group = new SystemSettingGroup();
                            group.LineNo = 1;
                            group.Name = ig.Name;
                            group.ListItems = new List<SystemSettingItem>();
                            foreach (Item si in ig.ListItems)
                            {
                                item = new SystemSettingItem();
                                item.WordCode = si.Name;
                                item.Name = si.Name;
                                item.DecimalDigit = si.DecimalDigit;
                                item.ClientHandle = si.ClientHandle;
                                group.ListItems.Add(item);
                            }
                            listGroup.Add(group);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
            return listGroup;
        }

        /// <summary>
        /// ONS_SF_SaveValue/识别码基数为001 保存双精度
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="SystemSettingType"></param>
        /// <param name="dicValue"></param>
        protected override void ONS_SF_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                // The write runs on a new task and this method returns at once. The result arrives
                // through OScale_ESaveParameterComplete, which re-reads the same group.
                Task t = new Task(() =>
                {
                    try
                    {
                        if (OScale != null)
                        {
                            OScale.MSaveDoubleParameter(SystemSettingType, dicValue);
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
                    }
                });

                t.Start();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// ONS_SF_SaveBoolenValue/识别吗基数为001 保存bool值
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="SystemSettingType"></param>
        /// <param name="dicValue"></param>
        protected override void ONS_SF_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                // Same task pattern as the double save. Failures inside the task are logged there
                // and never reach the caller.
                Task t = new Task(() =>
                {
                    try
                    {
                        if (OScale != null)
                        {
                            OScale.MSaveBoolenParameter(SystemSettingType, dicValue);
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
                    }
                });

                t.Start();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// ONS_SF_TagSelected
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="SystemSettingType"></param>
        protected override void ONS_SF_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                // The read also runs on its own task. Values return through
                // OScale_EGetDoubleParameterComplete or OScale_EGetBoolenParameterComplete.
                Task t = new Task(() =>
                {
                    try
                    {
                        if (OScale != null)
                        {
                            OScale.MGetParameter(SystemSettingType);
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
                    }
                });

                t.Start();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EGetDoubleParameterComplete
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue"></param>
        private void OScale_EGetDoubleParameterComplete(SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                // Numeric values refresh the system dialog for its four groups. Every other type
                // is ignored.
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.defualt:
                        break;
                    case SystemSettingTypeEnum.VibrationOpen:
                    case SystemSettingTypeEnum.VibrationClose:
                    case SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemSettingTypeEnum.OtherSystemParameter:
                        {
                            if (systemConfigBase != null)
                            {
                                // Skipped when the system dialog has never been opened.
                                systemConfigBase.RefreshDoubleValue(1, systemSettingType, dicValue);
                            }
                            break;
                        }
                    case SystemSettingTypeEnum.MachineType://机种类型
                    case SystemSettingTypeEnum.BucketType://大小桶 true 大桶
                    case SystemSettingTypeEnum.EmptyMachine://清零true 是清零
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EGetBoolenParameterComplete
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue"></param>
        private void OScale_EGetBoolenParameterComplete(SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                // Boolean values refresh the factory dialog. BucketType also updates each tank,
                // which steers the first-stage branch in OnFinishingFormula.
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.defualt:
                        break;
                    case SystemSettingTypeEnum.VibrationOpen:
                    case SystemSettingTypeEnum.VibrationClose:
                    case SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemSettingTypeEnum.OtherSystemParameter:
                        break;
                    case SystemSettingTypeEnum.MachineType://机种类型
                    case SystemSettingTypeEnum.EmptyMachine://清零true 是清零
                        {
                            if (factoryConfigBase != null) factoryConfigBase.RefreshBoolenValue(1, systemSettingType, dicValue);
                            break;
                        }
                    case SystemSettingTypeEnum.BucketType://大小桶 true 大桶
                        {
                            // Tanks are updated even when no factory dialog exists, so the
                            // start-up request from ONS_InitLoadScale still takes effect.
                            OScale_BucketTypeChange(dicValue);
                            if (factoryConfigBase != null) factoryConfigBase.RefreshBoolenValue(1, systemSettingType, dicValue);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        private void OScale_BucketTypeChange(Dictionary<int, bool> dicValue)
        {
            try
            {
                Type type = TanksRealTime.GetType();
                PropertyInfo TypePropertyInfo = null;
                foreach (int itemKey in dicValue.Keys)
                {
                    // Keys are tank numbers 1 to 24, limited to the configured count, with the
                    // same reflection lookup and per-key reset as the measuring-signal handler.
                    switch (itemKey)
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
                                if (itemKey <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                                {
                                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", itemKey));
                                }
                                if (TypePropertyInfo != null && TypePropertyInfo.PropertyType.Name == "TankNotify")
                                {
                                    object classObj = TypePropertyInfo.GetValue(TanksRealTime, null);
                                    if (classObj != null)
                                    {
                                        TankNotify classWo = (TankNotify)classObj;
                                        classWo.BucketType = dicValue[itemKey];
                                    }
                                }
                                TypePropertyInfo = null;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_ESaveParameterComplete
        /// </summary>
        /// <param name="systemSettingType"></param>
        private void OScale_ESaveParameterComplete(SystemSettingTypeEnum systemSettingType)
        {
            try
            {
                // Re-reads the saved group so an open dialog shows the values the device now
                // holds.
                Task t = new Task(() =>
                {
                    try
                    {
                        if (OScale != null)
                        {
                            OScale.MGetParameter(systemSettingType);
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
                    }
                });

                t.Start();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EManualSignalComplete
        /// </summary>
        /// <param name="WB"></param>
        /// <param name="ClientHandle"></param>
        private void OScale_EManualSignalComplete(bool WB, int[] ClientHandle)
        {
            try
            {
                // WB true confirms a write-on. Signals 1, 2, 3, 5 and 6 start a 1500 countdown for
                // their signal, and 4 enables the weighing button. WB false confirms a write-off.
                if (WB)
                {
                    switch (ClientHandle[0])
                    {
                        case 1://下载配方信号
                            ManualMeasuringSignalCountdown(1, 1500, ManualMeasuringSignal.DownloadManualFormulaSignal);
                            break;
                        case 2://机台上下信号
                            ManualMeasuringSignalCountdown(1, 1500, ManualMeasuringSignal.MachineUpAndDown);
                            break;
                        case 3://手动移转
                            ManualMeasuringSignalCountdown(1, 1500, ManualMeasuringSignal.ManualMobileChainConveyor);
                            break;
                        case 4://开始称量信号
                            if (ManualScale != null)
                            {
                                ManualScale.WeighingButtonState(true);
                            }
                            break;
                        case 5://计量完成结束
                            ManualMeasuringSignalCountdown(1, 1500, ManualMeasuringSignal.ManualStopWeighing);
                            break;
                        //联机分类
                        case 6://联机写校调开
                            ManualMeasuringSignalCountdown(1, 1500, ManualMeasuringSignal.ScaleCheckStart);
                            break;
                    }
                }
                else
                {
                    // On a write-off, signal 1 disables the formula button and signal 5 disables
                    // the weighing button and writes the start signal off. Signals 2 to 4 need
                    // nothing.
                    switch (ClientHandle[0])
                    {
                        case 1://下载配方信号
                            if (ManualScale != null)
                            {
                                ManualScale.FormulaWriteButtonState(false);
                            }
                            break;
                        case 2://机台上下信号
                            break;
                        case 3://手动移转
                            break;
                        case 4://开始称量信号
                            break;
                        case 5://计量完成结束
                            if (ManualScale != null)
                            {
                                ManualScale.WeighingButtonState(false);
                            }
                            // The start-measuring signal is written off here as well, so the end
                            // of weighing also closes it.
                            if (OScale != null)
                            {
                                //超时写开始称量信号
                                OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.StartTheManualMeasurement);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// ONS_ManualSignalWrite
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="State"></param>
        /// <param name="ManualMeasuringSignal"></param>
        protected override void ONS_ManualSignalWrite(int LineNo, bool State, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                if (OScale != null)
                {
                    OScale.MManualMeasuringSignalWrite(State, ManualMeasuringSignal);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        ///ManualScale_WriteCalibration校正 
        /// </summary>
        /// <param name="dicValue"></param>
        protected override void ManualScale_WriteCalibration(Dictionary<int, double> dicValue)
        {
            try
            {
                if (OScale != null)
                {
                    if (OScale != null)
                    {
                        OScale.MManualCalibrationWrite(dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        /// <summary>
        /// ONS_ManualSignalTimeOutWrite
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="ManualMeasuringSignal"></param>
        protected override void ONS_ManualSignalTimeOutWrite(int LineNo, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                if (OScale != null)
                {
                    // Each listed signal is written off. A signal not listed is left as it is.
                    switch (ManualMeasuringSignal)
                    {
                        case ManualMeasuringSignal.DownloadManualFormulaSignal:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.DownloadManualFormulaSignal);
                            break;
                        case ManualMeasuringSignal.MachineUpAndDown:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.MachineUpAndDown);
                            break;
                        case ManualMeasuringSignal.ManualMobileChainConveyor:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.ManualMobileChainConveyor);
                            break;
                        case ManualMeasuringSignal.StartTheManualMeasurement:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.StartTheManualMeasurement);
                            break;
                        case ManualMeasuringSignal.ManualStopWeighing:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.ManualStopWeighing);
                            break;
                        case ManualMeasuringSignal.ScaleCheckStart:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.ScaleCheckStart);
                            break;
                        case ManualMeasuringSignal.ScaleCalibrationStart:
                            OScale.MManualMeasuringSignalWrite(false, ManualMeasuringSignal.ScaleCalibrationStart);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 写配方
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        public override void ONS_ManualFormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            try
            {
                // With one bucket per scale, the conduit's line and scale mapping are copied onto
                // the formula, and ScaleNo equals the scale-conduit serial since ceiling(s ÷ 1) =
                // s. With more buckets per scale, the caller's mapping is used as given.
                if (systemSetting.EachScaleBucketNum == 1)
                {
                    foreach (ConduitModel conduitModel in listConduitModels)
                    {
                        if (conduitModel.ConduitNo == FormulaDetailModel.ConduitNo)
                        {
                            FormulaDetailModel.LineNo = conduitModel.LineNo;
                            FormulaDetailModel.ScaleConduitNo = conduitModel.ScaleConduitNo;
                            FormulaDetailModel.ScaleConduitSerialNo = conduitModel.ScaleConduitSerialNo;
                            int ScaleValue = (int)Math.Ceiling((double)conduitModel.ScaleConduitSerialNo / systemSetting.EachScaleBucketNum);
                            FormulaDetailModel.ScaleNo = ScaleValue;
                            break;
                        }
                    }
                }
                //更新配方
                if (FormulaDetailModel.LineNo == 1)
                {
                    // Only line-1 entries are written, with flag 0 and the target serial, so the
                    // write completion receives Flag 0.
                    List<FormulaDetailModel> ListFormula = ON_ManualFormulaDetail(FormulaDetailModel);
                    if (OScale != null)
                    {
                        OScale.MFormulaWrite(ListFormula.Where(s => s.LineNo == 1).ToList(), 0, FormulaDetailModel.ScaleConduitSerialNo);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 流量修正
        /// </summary>
        /// <param name="dicValue"></param> 
        public override void ONS_ManualFlowWrite(Dictionary<int, int> dicValue)
        {
            try
            {
                TankNotify Woda = null;
                // Key 4 names the tank, whose InchOn is fixed at 0.5 for manual inching.
                if (dicValue.ContainsKey(4))
                {
                    //寸动量
                    Type type = TanksRealTime.GetType();
                    PropertyInfo TypePropertyInfo = null;
                    TypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", dicValue[4]));
                    if (TypePropertyInfo.PropertyType.Name == "TankNotify")
                    {
                        object classObj = TypePropertyInfo.GetValue(TanksRealTime, null);
                        if (classObj != null)
                        {
                            Woda = (TankNotify)classObj;
                            Woda.InchOn = 0.5M;
                        }
                    }
                }

                if (dicValue.ContainsKey(2))
                {
                    // Key 2 equal to 1 stops weighing. Any other key-2 value writes only if the
                    // tank was found.
                    if (dicValue[2] == 1)
                    {
                        //暂停计量写入
                        ONS_ManualSignalWrite(1, true, ManualMeasuringSignal.ManualStopWeighing);
                    }
                    else
                    {
                        //开始计量写入寸动量
                        if (OScale != null && Woda != null)
                        {
                            OScale.MManualMeasuringWrite(dicValue, Woda);
                        }
                    }
                }
                else
                {
                    //开始计量写入寸动量
                    if (OScale != null)
                    {
                        // Without key 2 the write is sent even when no tank was found, with a null
                        // tank model.
                        OScale.MManualMeasuringWrite(dicValue, Woda);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }




        /// <summary>
        ///  扫描完成
        /// </summary>
        /// <param name="BucketNO"></param>
        /// <param name="ScanOK"></param>
        protected override void ONS_ScanBarcodeComplete(int BucketNO, bool ScanOK)
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add(string.Format("机台1->桶号{0},扫描完成信号{1}", BucketNO, ScanOK));
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode));
                if (OScale != null)
                {
                    // The scan result is forwarded to the device for this bucket after logging.
                    OScale.MScanBarcodeComplete(BucketNO, ScanOK);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EPCCheckScaleHandShakeOnComplete
        /// </summary>
        private void OScale_EPCCheckScaleHandShakeOnComplete()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("机台1校准交握点ON 成功,开始获取工位号");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                if (OScale != null)
                {
                    // The scale number is read next, and OScale_EPCCheckScaleComplete receives the
                    // result.
                    OScale.MGetCheckScaleNo();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EPCCheckScaleComplete
        /// </summary>
        /// <param name="ScaleNo"></param>
        private void OScale_EPCCheckScaleComplete(int ScaleNo, double WeightValue)
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add(string.Format("机台1 获取校准工位号成功，工位号{0}", ScaleNo));
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                WoBatchNotify mWoBatchNotify = OnL_GetWoBatchRealTime(ScaleNo);
                // The check weight comes from the position's live ScaleRealValue, or 0 when the
                // position has no model, not from the WeightValue the device reported.
                ONS_CheckScaleNo(ScaleNo, mWoBatchNotify != null ? Convert.ToDouble(mWoBatchNotify.ScaleRealValue) : 0);
                if (OScale != null)
                {
                    // The request is turned off after the check, whether or not the scale number
                    // was valid.
                    OScale.MGetPLCRepuestHandshakeCheckScaleRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 校准工位
        /// </summary>
        /// <param name="ScaleNo"></param>
        protected virtual void ONS_CheckScaleNo(int ScaleNo, double WeightValue)
        {
            try
            {
                // Scale numbers outside 1 to ScaleNum are logged and dropped without a check.
                if (ScaleNo <= 0)
                {
                    ArrayList ot = new ArrayList();
                    ot.Add("无效称位");
                    Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                    return;
                }
                if (ScaleNo > systemSetting.ScaleNum)
                {
                    ArrayList ot = new ArrayList();
                    ot.Add("无效称位");
                    Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                    return;
                }
                // Valid numbers pass the weight, converted to decimal, to the base check routine.
                GetCheckRealScaleValue(ScaleNo, (decimal)(double)WeightValue);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        /// <summary>
        /// OScale_EPCCheckScaleHandShakeOffComplete
        /// </summary>
        private void OScale_EPCCheckScaleHandShakeOffComplete()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("机台1校准交握点OFF 成功");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EPCCalibrationScaleHandShakeOnComplete
        /// </summary>
        private void OScale_EPCCalibrationScaleHandShakeOnComplete()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("机台1较秤交握点ON 成功,开始获取工位号");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                if (OScale != null)
                {
                    OScale.MGetCalibrationScaleNo();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// OScale_EPCCalibrationScaleComplete
        /// </summary>
        /// <param name="ScaleNo"></param>
        private void OScale_EPCCalibrationScaleComplete(int ScaleNo, double WeightValue)
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add(string.Format("机台1 获取较秤工位号成功，工位号{0}", ScaleNo));
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                // Unlike the check handshake, calibration uses the weight the device reported.
                ONS_CalibrationScaleNo(ScaleNo, WeightValue);

                if (OScale != null)
                {
                    // As with the check handshake, the calibration request is turned off even for
                    // an invalid scale number.
                    OScale.MGetPLCRepuestHandshakeCalibrationScaleRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        /// 较秤工位
        /// </summary>
        /// <param name="ScaleNo"></param>
        protected virtual void ONS_CalibrationScaleNo(int ScaleNo, double WeightValue)
        {
            try
            {
                if (ScaleNo <= 0)
                {
                    ArrayList ot = new ArrayList();
                    ot.Add("无效称位");
                    Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                    return;
                }
                if (ScaleNo > systemSetting.ScaleNum)
                {
                    ArrayList ot = new ArrayList();
                    ot.Add("无效称位");
                    Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
                    return;
                }
                // Same range rule as the check: only scales 1 to ScaleNum reach the base
                // calibration routine.
                GetCalibrationRealScaleValue(ScaleNo, (decimal)(double)WeightValue);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        /// <summary>
        /// OScale_EPCCalibrationScaleHandShakeOffComplete
        /// </summary>
        private void OScale_EPCCalibrationScaleHandShakeOffComplete()
        {
            try
            {
                ArrayList ot = new ArrayList();
                ot.Add("机台1较秤交握点OFF 成功");
                Common.Log.GetIns().WriteReadmeLog(ot, LogType.Info, TypeHelper.GetIns().GetDescription(LogTypeEnum.Other));
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }

        /// <summary>
        ///  联机校准时称量开
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="Weight"></param>
        private void OScale_EPCCalibrationRunComplete(int ScaleNo, double Weight)
        {
            // A calibration run answers with the ScaleCalibrationStart countdown of 2000, instead
            // of the 1500 the other manual signals use.
            try
            {
                // 写手动 计量开
                ManualMeasuringSignalCountdown(1, 2000, ManualMeasuringSignal.ScaleCalibrationStart);
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        /// <summary>
        /// 系统初始化_工单
        /// </summary>
        protected override void OnS_InitLoadTanksWoBatch()
        {
            try
            {
                #region 桶渠道模式
                listConduitModels = new List<ConduitModel>();
                ConduitModel conduitModel;
                int h = systemSetting.ScaleNum * systemSetting.EachScaleBucketNum;
                for (int i = 0; i < h; i++)
                {
                    conduitModel = new ConduitModel();
                    conduitModel.ConduitNo = "NO." + (i + 1).ToString("00");
                    conduitModel.BucketNo = "NO." + (i + 1).ToString("00");
                    conduitModel.ConduitSerialNo = i + 1;
                    conduitModel.LineNo = 1;
                    conduitModel.ScaleConduitNo = "NO." + (i + 1).ToString("00");
                    conduitModel.ScaleConduitSerialNo = i + 1;
                    listConduitModels.Add(conduitModel);
                }
                #endregion

                #region 称模式
                //存放称工单信息
                QueueWorkBatchs = new Queue<WorkBatch>();
                // One empty batch per scale fills the queue, so the position arithmetic in
                // OnS_RefreshWoBatchs and OnFinishingFormula starts with Count equal to ScaleNum.
                for (int i = 0; i < systemSetting.ScaleNum; i++)
                {
                    WorkBatch oWorkBatch = new WorkBatch();
                    oWorkBatch.isWeighing = false;
                    QueueWorkBatchs.Enqueue(oWorkBatch);
                }
                #endregion
                // The refresh then shows empty orders and zero totals on every position.
                OnS_RefreshWoBatchs();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, LogType.Log);
            }
        }
        #endregion
        #endregion
    }
}
