/*
 * Drives the weighing line's batch flow on top of SwitchScale: it reacts to batch cancellation and
 * measuring alarms, decides what the next measuring cycle should do, and records each finished
 * batch with a barcode. The scale-side methods share the batch queue `QueueWorkBatchs`, where
 * scale N maps to queue element `Count - N`, so scale 1 is always the newest element.
 * `ONL_JudgeNextMeasuringFlag` reads and rewrites `CurrentWorkOrder`, `CurrentMeasuringFlag` and
 * `CurrentInBarrelFlag`, passes the result to `UpdateEndQueue`, and then calls the
 * `ONS_WriteNextFormula` hook. `OnBatchRecord` turns a weighed batch's formula rows into a
 * completion model and hands it to `ONO_AutoSacleBatchComplete`, which stores the record and the
 * order's progress. Most `ONS_`/`OnS_` members here are empty virtual hooks that a derived
 * controller class overrides to talk to the PLC.
 */
using Common;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using Melvirix.MicroScale.Business.CustomModel;
using Melvirix.MicroScale.Business.PropertyUI;
using Melvirix.MicroScale.Business.PropertyUI.DProperty;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using AutoScale.Model;
using Melvirix.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using BarcodeNotify = ElmeRen.MicroScale.Business.PropertyUI.BarcodeNotify;
using FormulaDetailModel = ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel;
using PrintBarcode = ElmeRen.MicroScale.Business.Common.SystemManage.PrintBarcode;
using PrintCodeType = ElmeRen.MicroScale.Business.Common.SystemManage.PrintBarcode.PrintCodeType;
using SystemSetting = ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass.SystemSetting;
using SystemSettingGroup = ElmeRen.MicroScale.Business.CustomModel.SystemSettingGroup;
using TankNotify = ElmeRen.MicroScale.Business.PropertyUI.DProperty.TankNotify;
using WoBatchNotify = ElmeRen.MicroScale.Business.PropertyUI.DProperty.WoBatchNotify;
using WorkBatch = ElmeRen.MicroScale.Business.CustomModel.WorkBatch;


namespace Melvirix.MicroScale.Business.CustomMachine
{
    /// <summary>
    /// A WPF control class: it keeps no fields of its own and works entirely on state held by
    /// SwitchScale.
    /// </summary>
    public class LogicALay : SwitchScale
    {
        #region Construct
        /// <summary>
        /// Only forwards the settings to the base class, which exposes them as `systemSetting` for
        /// the alarm thresholds and barcode rules used below.
        /// </summary>
        public LogicALay(SystemSetting systemSetting)
            : base(systemSetting)
        {
        }
        #endregion

        #region Construct
        /// <summary>
        /// The metadata override makes WPF look up a default style keyed by the LogicALay type
        /// instead of reusing the base control's style.
        /// </summary>
        static LogicALay()
        {
            //DefaultStyleKeyProperty 重载
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LogicALay), new FrameworkPropertyMetadata(typeof(LogicALay)));
        }
        #endregion

        #region Event
        /// <summary>
        /// PLC 控制器开关
        /// </summary>
        /// <param name="isState"></param>
        protected virtual void ONS_DeviceSystemState(bool isState)
        {
        }
        #region 第一秤批次中断事件
        /// <summary>
        /// The base handler runs first; the cancelled batch is then taken from scale 1, the newest
        /// queue element.
        /// </summary>
        protected override void OnL_Alarm_FirstScaleBatchCannelEvent()
        {
            // The base handling is done before the local flags change, so it still sees the batch
            // as it was before the cancellation.
            base.OnL_Alarm_FirstScaleBatchCannelEvent();
            try
            {
                // With an empty queue, `OnL_GetScaleWoBatch(1)` would compute index -1 and return
                // null, so nothing is touched.
                if (QueueWorkBatchs.Count > 0)
                {
                    WorkBatch FirstWorkBatch = this.OnL_GetScaleWoBatch(1);
                    WoBatchNotify woBatchRealTime = this.OnL_GetWoBatchRealTime(1);
                    #region 工单配方强制删除计数 
                    // Example: CurrentBatch 5 becomes 4. On the next `ONL_JudgeNextMeasuringFlag`
                    // call, 4 < FinishBatch raises it back to 5, so the cancelled batch is weighed
                    // again. ISFailureBarrel is what that method checks to keep a formula change
                    // going. An empty-barrel batch is not counted, so the count is not lowered
                    // twice.
                    if (this.CurrentWorkOrder.WorkOrderNo != string.Empty && !FirstWorkBatch.isEmptyBarrel)
                    {
                        this.CurrentWorkOrder.ISFailureBarrel = true;
                        this.CurrentWorkOrder.CurrentBatch -= 1;
                    }
                    #endregion
                    #region 更新批次实际重量
                    // If no `WoBatchNotify_NO_01` property exists, `woBatchRealTime` is null, and
                    // the assignment throws into the catch below before the batch itself is
                    // updated.
                    woBatchRealTime.ScaleAlarm = true;
                    woBatchRealTime.BatchAlarm = true;
                    woBatchRealTime.Batch = 0;
                    #endregion
                    #region 写入计量报警                         
                    // Clearing isWeighing makes `OnBatchRecord` skip this batch, so a cancelled
                    // batch produces no weighing record or barcode.
                    FirstWorkBatch.CurrentBatch = 0;
                    FirstWorkBatch.isWeighing = false;
                    FirstWorkBatch.BatchAlarm = true;
                    #endregion
                    // This also keeps the batch counted by the "isWeighing || isEmptyBarrel" queue
                    // checks in `ONL_JudgeNextMeasuringFlag`. Because of the `!isEmptyBarrel` test
                    // above, a repeated cancellation event does not lower CurrentBatch again.
                    FirstWorkBatch.isEmptyBarrel = true;//下一次计量旗标设置为空桶
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged and never rethrown, so a failed update leaves the flags
                // partly set.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        #region < 声光报警、警报灯改变 >
        /// <summary>
        /// 声光报警、警报灯改变
        /// </summary>
        protected void OnL_MeasuringAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, WorkBatch WoBatch, WoBatchNotify woBatchRealTime)
        {
            // In every alarm case, BatchAlarm is set only on objects that carry a non-blank
            // WorkOrderNo.
            try
            {
                // Alarm types not listed here leave every flag unchanged.
                switch (AlarmType)
                {
                    // Example: with BucketNo 7, the row with serial 7 gets MeasuringSurplus and
                    // rows 8, 9 and so on get NoMeasurement, while rows below 7 keep their state.
                    case AlarmEnum.MeasuringSurplus:
                        if (woBatchRealTime != null && !string.IsNullOrWhiteSpace(woBatchRealTime.WorkOrderNo))
                            woBatchRealTime.BatchAlarm = true;
                        if (WoBatch != null && !string.IsNullOrWhiteSpace(WoBatch.WorkOrderNo))
                            WoBatch.BatchAlarm = true;
                        if (WoBatch != null && WoBatch.listBucketFormulas != null)//批次更新控制器配方警报信息
                        {
                            // `ToList` is needed because `ForEach` is defined on `List<T>`, not on
                            // the LINQ query. The rows are changed in place inside the batch.
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).ToList().ForEach(err => err.AlarmType = AlarmEnum.MeasuringSurplus);
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > BucketNo).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                        }
                        break;
                    // Example: with ScaleNo 2 and EachScaleBucketNum 12, every row whose serial is
                    // 12 or more gets NoMeasurement. `OnBatchRecord` later reports those rows as
                    // error 2, with the set value used as their weight.
                    case AlarmEnum.ScaleWeightChecking://秤重量检定异常报警，这种情况下不用执行剩余配方，否则损坏秤
                        if (woBatchRealTime != null && !string.IsNullOrWhiteSpace(woBatchRealTime.WorkOrderNo))
                            woBatchRealTime.BatchAlarm = true;
                        if (WoBatch != null && !string.IsNullOrWhiteSpace(WoBatch.WorkOrderNo))
                            WoBatch.BatchAlarm = true;
                        if (WoBatch != null && WoBatch.listBucketFormulas != null)//批次更新控制器配方警报信息
                        {
                            // The threshold starts at the first serial of the alarmed scale, using
                            // (ScaleNo - 1) × buckets per scale. For ScaleNo 1 it is 0, so every
                            // row is marked.
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= (ScaleNo - 1) * this.systemSetting.EachScaleBucketNum).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                        }
                        break;
                    // Same marking as the weight-check alarm: no row is tagged Abnormal itself;
                    // the alarmed scale's rows and all later ones become NoMeasurement.
                    case AlarmEnum.Abnormal:
                        if (woBatchRealTime != null && !string.IsNullOrWhiteSpace(woBatchRealTime.WorkOrderNo))
                            woBatchRealTime.BatchAlarm = true;
                        if (WoBatch != null && !string.IsNullOrWhiteSpace(WoBatch.WorkOrderNo))
                            WoBatch.BatchAlarm = true;
                        if (WoBatch != null && WoBatch.listBucketFormulas != null)//批次更新控制器配方警报信息
                        {
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= (ScaleNo - 1) * this.systemSetting.EachScaleBucketNum).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        /// <summary>
        /// 运转完成
        /// </summary>
        protected override void OnL_SystemRunComplete()
        {
            // Adds nothing to the base behaviour.
            base.OnL_SystemRunComplete();
        }

        /// <summary>
        /// 判断下一次计量旗标=》 无计量、排气、生产(取消、暂停、中断)
        /// </summary>
        protected void ONL_JudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            // Two phases: first choose the measuring and in-barrel flags, then push the queue
            // update and the next-formula write. Both run inside one try, so an exception in the
            // first phase skips the PLC write.
            try
            {
                #region 记录设备自动运转运转
                // Marks the start of one decision in the next-measurement log.
                ArrayList al = new ArrayList();
                al.Add("下一次计量旗标====================================================================");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.Loginfo, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));
                #endregion


                #region 判断下一次计量类型(自动运转下或者空桶运转下计量类型有些区别)
                // No active work order means the line is running empty barrels or after a purge.
                // Otherwise the current order's batch count drives the decision.
                if (this.CurrentWorkOrder == null || this.CurrentWorkOrder.WorkOrderNo == "")
                {
                    //空桶运转或者秤排气后运转判断布尔值=》是否有下一笔工单（自动运转下或者空桶运转下判断下一笔工单有些区别）
                    if (this.CurrentMeasuringFlag == NextMeasuringEnum.IntoTheEmptyBarrels || this.CurrentMeasuringFlag == NextMeasuringEnum.SameFormulaNotIntoBarrel)
                    {
                        // A next work order is fetched only when continuous production is enabled;
                        // otherwise BatchFlag stays false and the queue state alone decides.
                        bool BatchFlag = false;
                        if (systemSetting.ContinuousProduction)//判断该批次计量是否允许下一笔工单（需要检查界面是否有取消、暂停周期生产按钮）
                        {
                            // Only the returned flag is used here. After a true result,
                            // `CurrentWorkOrder` is read again for IsJump.
                            BatchFlag = this.GetWorkOrder();//获取下一笔工单，并更新当前计量工单实例数据s
                        }
                        if (BatchFlag)//表示有下一笔工单，且用户可以执行下一笔工单
                        {
                            // For an order that may be skipped, the queue decides: if batches of
                            // this order are still queued, taking a new barrel is held back.
                            if (this.CurrentWorkOrder.IsJump)//当前工单或者取代工单允许跳过工单
                            {
                                #region 解决配方跳过工单未执行情况造成的溢料问题
                                // Matching is by WorkOrderNo, so any queued batch with the same
                                // number, weighing or not, triggers the hold.
                                if (this.QueueWorkBatchs.Where(won => won.WorkOrderNo == this.CurrentWorkOrder.WorkOrderNo).Count() > 0)
                                {
                                    // `Dispose` is called on the order, and the flags keep the
                                    // line running without a new barrel until the queued batches
                                    // have moved on.
                                    this.CurrentWorkOrder.Dispose();
                                    this.CurrentInBarrelFlag = NextInBarrelEnum.NotIntoBarrel;
                                    this.CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                                }
                                else
                                {
                                    // No queued batch belongs to this order, so a new barrel with
                                    // a new formula is requested.
                                    this.CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                                    this.CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                                }
                                #endregion
                            }
                            else
                            {
                                // A non-skippable order always starts a new barrel with its
                                // formula.
                                this.CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                                this.CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                        }
                        else//没有制令工单或者是不允许执行下一笔制令工单
                        {
                            //如果没有批次工单了=》则清除读取工单信息数据=》禁止进桶=》其他=》无计量
                            if (this.QueueWorkBatchs.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                            {
                                // Nothing in the queue is weighing or marked empty, so both flags
                                // end the run.
                                this.CurrentInBarrelFlag = NextInBarrelEnum.MeasurementEnd;
                                this.CurrentMeasuringFlag = NextMeasuringEnum.MeasurementEnd;
                            }
                            else
                            {
                                // Queued barrels still need to move through, so the line keeps
                                // cycling without loading a new barrel.
                                this.CurrentInBarrelFlag = NextInBarrelEnum.NotIntoBarrel;
                                this.CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                            }
                        }
                    }
                    else//该类型为续桶模式
                    {
                        //如果没有批次工单了=》则清除读取工单信息数据=》禁止进桶=》其他=》无计量
                        if (this.QueueWorkBatchs.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                        {
                            // Same end-of-run test as above, used when the last cycle was neither
                            // an empty-barrel nor a no-barrel cycle.
                            this.CurrentInBarrelFlag = NextInBarrelEnum.MeasurementEnd;
                            this.CurrentMeasuringFlag = NextMeasuringEnum.MeasurementEnd;
                        }
                        else
                        {
                            // Queued work remains, so cycling continues without a new barrel.
                            this.CurrentInBarrelFlag = NextInBarrelEnum.NotIntoBarrel;
                            this.CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                        }
                    }
                }
                else//自动运转
                {
                    // Example: with FinishBatch 10, CurrentBatch 9 becomes 10 and another barrel
                    // is loaded. On the next call, 10 is not below 10, so the final else branch
                    // switches to empty barrels.
                    if (this.CurrentWorkOrder.CurrentBatch < this.CurrentWorkOrder.FinishBatch)//如果没有达到计划批次或者更新制令的话
                    {
                        this.CurrentWorkOrder.CurrentBatch += 1;
                        // When a formula update is pending, it is tried first. On success the flag
                        // is cleared and the new formula goes out with a new barrel.
                        if (this.CurrentWorkOrder.isUpdateFormula)//如更新制令
                        {
                            // The return value decides whether the flag is cleared.
                            bool updateFormula = this.UpdateFormulaDetail(this.CurrentWorkOrder.WorkOrderNo);
                            if (updateFormula) //1.先更新配方，在确定是否有超投
                            {
                                this.CurrentWorkOrder.isUpdateFormula = false;
                                this.CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                                this.CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                            else
                            {
                                // On failure, isUpdateFormula stays set, so the update is retried
                                // on the next call while an empty barrel is run.
                                this.CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                                this.CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;
                            }
                        }
                        #region 解决工单撤换桶,会造成溢料问题
                        else if (this.CurrentWorkOrder.ISFailureBarrel && this.CurrentMeasuringFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel)
                        {
                            // After a failed barrel that was itself a formula change, the change
                            // is repeated. This makes `UpdateEndQueue` get true again instead of
                            // continuing with the same formula.
                            this.CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                            this.CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                        }
                        #endregion
                        else
                        {
                            // Normal case: the next batch of the same order goes into a new barrel
                            // with the same formula.
                            this.CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                            this.CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaIntoBarrel;
                        }
                        this.CurrentWorkOrder.ISFailureBarrel = false;

                    }
                    #region 解决工单撤换桶,会造成溢料问题
                    else if (this.CurrentWorkOrder.ISFailureBarrel && this.CurrentMeasuringFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel && this.CurrentMeasuringFlag == NextMeasuringEnum.MeasuringDefault)
                    {
                        // Keeps a formula change going for a failed barrel once the order has
                        // reached its planned batch count.
                        this.CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                        this.CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                    }
                    #endregion
                    else
                    {
                        // The planned batches are done, so empty barrels are run and the batch
                        // passed in is marked as empty.
                        this.CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                        this.CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;//由于空的桶将无法计量
                        // The batch object comes from the caller, so the mark stays on the queued
                        // instance. The cancellation handler checks this mark before it lowers a
                        // batch count.
                        queueWorkBatch.isEmptyBarrel = true;//表示空桶
                        #region 清空超计量执行标志位，防止下一桶工单无法写入下一次计量旗标
                        // `Dispose` is called on the finished order here, within the same call
                        // that marks the batch empty.
                        this.CurrentWorkOrder.Dispose();
                        #endregion
                    }
                    // Every automatic path ends with the failure mark cleared, whichever branch
                    // ran.
                    this.CurrentWorkOrder.ISFailureBarrel = false;
                }
                #endregion

                // Logs the description of the flag that was chosen, before it is acted on.
                ArrayList al2 = new ArrayList();
                al2.Add(string.Format("判断下一次计量旗标:{0}", TypeHelper.GetIns().GetDescription(CurrentMeasuringFlag)));
                Log.GetIns().WriteReadmeLog(al2, Log.LogType.Loginfo, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                #region 执行写入下一次计量类型=>向PLC写入计量类型=》保存配方执行配方=》执行写入下一次计量配方
                //判断是否有下一桶工单，如有桶执行下一次计量，没有桶结束运转
                switch (this.CurrentMeasuringFlag)
                {
                    // The three cases that share the same call all pass false for the last
                    // argument; only a formula change passes true.
                    case NextMeasuringEnum.SameFormulaIntoBarrel: //续桶
                    case NextMeasuringEnum.IntoTheEmptyBarrels://空桶进桶下的无计量
                    case NextMeasuringEnum.SameFormulaNotIntoBarrel://没有进桶下的无计量
                        this.UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag, CurrentInBarrelFlag, false);
                        break;
                    // Only a change to a different formula tells `UpdateEndQueue` to treat the
                    // next barrel as a new formula.
                    case NextMeasuringEnum.DifferentFormulaIntoBarrel: //换桶
                        this.UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag, CurrentInBarrelFlag, true);
                        break;
                    // The end-of-run case and any unexpected flag still go through
                    // `UpdateEndQueue` with false.
                    case NextMeasuringEnum.MeasurementEnd://没有工单停止运转，停止计量
                    default:
                        this.UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag, CurrentInBarrelFlag, false);//防止出意外清掉工序数据
                        break;
                }
                #endregion
                // Sends no formula list and a manual flag of 0; the in-barrel enum is passed as
                // its integer value. The base hook is empty, so the write happens only in an
                // override.
                this.ONS_WriteNextFormula(null, (int)CurrentInBarrelFlag, 0);
            }
            catch (Exception ex)
            {
                // Any failure is logged, so the caller never sees whether the flags or the write
                // completed.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 写入下一次计量类型
        /// </summary>
        /// <param name="nextMeasuringEnum">下一次计量类型</param>
        protected virtual void ONS_WriteNextMeasuringFlag(NextMeasuringEnum nextMeasuringEnum)
        {
        }

        /// <summary>
        /// 写入配方
        /// </summary>
        /// <param name="ListFormulas">写入的配方</param>
        protected virtual void ONS_WriteNextFormula(List<FormulaDetailModel> ListFormulas,int InFlag, int ManualMeasuringFlag)
        {
        }

        /// <summary>
        /// 获取PLC 初始化数据
        /// </summary>
        protected virtual void ONS_GetWeighting()
        {
        }

        /// <summary>
        /// Empty hook for uploaded line data keyed by integer; it does nothing unless overridden.
        /// </summary>
        protected virtual void OnS_DataUpLoad(int LineNo, Dictionary<int, double> dicValue)
        {
        }

        /// <summary>
        /// 更新WoBatchs中的BatchWoBatchNotifysDetailModel的当前计量重量
        /// </summary>
        /// <param name="ConduitSerialNo">通道号</param>
        /// <param name="bucketWeighing">计量重量</param>
        protected void OnL_UpdateQueueBucketWeighing(int Index, int ConduitSerialNo, double bucketWeighing)
        {

            // Stores a live bucket weight on the queued batch for the given scale position;
            // `OnBatchRecord` later reads this as the weighed value.
            try
            {
                //将数据保存到最新的批次工序(就是桶已放到称上，并计量出来的数据)
                int Count_Thx = QueueWorkBatchs.Count - Index;
                // Example: with Count 3 and Index 2, element 1 is updated. Index 0 gives 3 and
                // Index 4 gives -1, and both are ignored instead of throwing.
                if (Count_Thx >= 0 && Count_Thx < this.QueueWorkBatchs.Count)
                {

                    // The same count-minus-position mapping as in `OnL_GetScaleWoBatch`.
                    WorkBatch workBatch = this.QueueWorkBatchs.ElementAt(Count_Thx);
                    if (workBatch != null && workBatch.listBucketFormulas != null)
                    {
                        // Only the first row with the matching serial is updated if serials
                        // repeat.
                        FormulaDetailModel formulaModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                        // Rows with a set value of 0 or less are not updated; they also drop out
                        // of the upload in `OnBatchRecord`.
                        if (formulaModel != null && formulaModel.SetValue > 0)//表示设定配方值大于0，表示该桶用于生产，而不是单纯的设置桶重量
                        {
                            // The double reading is converted to decimal to match the formula
                            // row's ActualValue.
                            formulaModel.ActualValue = (decimal)bucketWeighing;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed lookup is only logged, so the weight for that bucket is simply not
                // stored.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 配方计量完成事件
        /// </summary>
        /// <param name="QueueWorkBatch">工单批次实例</param>
        protected void OnBatchRecord(WorkBatch QueueWorkBatch)
        {
            // Only a batch that is still weighing and has formula rows is recorded. A cancelled
            // batch has isWeighing cleared first, so it never reaches the upload.
            try
            {
                ///如果批次开始计量了或者秤重内存为0（为了防止重复上传数据，根据BatchWoBatchNotifysDetail的清空事件作为辨识）
                if (QueueWorkBatch.isWeighing && QueueWorkBatch.listBucketFormulas != null)
                {
                    #region 写日志
                    // Logs which order and batch number are being uploaded.
                    ArrayList al1 = new ArrayList();
                    al1.Add(string.Format("工单:{0},批次{1}", QueueWorkBatch.WorkOrderNo, QueueWorkBatch.CurrentBatch));//生产工单:
                    Log.GetIns().WriteReadmeLog(al1, Log.LogType.Loginfo, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                    #endregion
                    #region 批次完成、数据上报
                    #region 新格式
                    // Builds one completion record per batch. The outside-record list starts empty
                    // and is not filled here.
                    WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.ProductNo = QueueWorkBatch.ProductNo;
                    workOrderCompletionBarcodeModel.WorkOrderNo = QueueWorkBatch.WorkOrderNo;
                    workOrderCompletionBarcodeModel.Batch = QueueWorkBatch.CurrentBatch;
                    workOrderCompletionBarcodeModel.OperatorID = this.systemSetting.OperatorID;
                    // Every row is logged, but only rows with a positive set value become weighing
                    // records.
                    foreach (FormulaDetailModel formula in QueueWorkBatch.listBucketFormulas)
                    {

                        // Rows with a set value of 0 or less are not reported, so the error check
                        // and the weight sum below ignore them.
                        if (formula.SetValue > 0)  //配方设置值要大于0(2015-12-7新加的)
                        {
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                            weighingRecordModel.Batch = QueueWorkBatch.CurrentBatch;
                            weighingRecordModel.MaterialNo = formula.MaterialNo;
                            weighingRecordModel.MaterialName = formula.MaterialName;
                            weighingRecordModel.ChannelNo = formula.ConduitNo;
                            weighingRecordModel.SetValue = formula.SetValue;
                            weighingRecordModel.WeighingValue = formula.ActualValue;

                            #region 采集预留功能
                            #region switch
                            // Maps each row's alarm to error codes: minor alarms give 0, overshoot
                            // gives 1, and abnormal or skipped dosing gives 2. Alarm types not
                            // listed keep the record's default codes.
                            switch (formula.AlarmType)
                            {
                                case AlarmEnum.None:
                                case AlarmEnum.TimeOut:
                                case AlarmEnum.MotorOverload:
                                case AlarmEnum.StableTimeOut:
                                case AlarmEnum.OtherAlarm:
                                    weighingRecordModel.IsError = 0;
                                    weighingRecordModel.PrintError = 0;
                                    break;
                                // AlarmStation is overwritten for each overshoot row, so the last
                                // one wins. Example: rows 3 and 5 overshoot, giving "(5)".
                                case AlarmEnum.MeasuringSurplus://计量剩余超差
                                    workOrderCompletionBarcodeModel.AlarmStation = string.Format("({0})", formula.ConduitSerialNo);//提示超计量的桶号
                                    weighingRecordModel.IsError = 1;
                                    weighingRecordModel.PrintError = 1;
                                    break;
                                case AlarmEnum.Abnormal:
                                    weighingRecordModel.IsError = 2;
                                    weighingRecordModel.PrintError = 2;
                                    // The set value replaces the weight, so the totals and the
                                    // weight code below count the planned amount for this row.
                                    weighingRecordModel.WeighingValue = formula.SetValue;
                                    break;
                                case AlarmEnum.NoMeasurement://无计量或者计量失败置换等会造成不计量，也需要报警
                                    weighingRecordModel.IsError = 2;
                                    weighingRecordModel.PrintError = 2;
                                    // Same replacement as for abnormal rows: a bucket that was
                                    // never dosed is reported at its set weight.
                                    weighingRecordModel.WeighingValue = formula.SetValue;
                                    break;

                            }
                            #endregion
                            #endregion
                            // The serial number is kept as the sort key next to the channel
                            // number.
                            weighingRecordModel.ChannelNo_Sort = formula.ConduitSerialNo; //桶号排序
                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecordModel);
                        }
                        #region 写日志
                        ArrayList al2 = new ArrayList();
                        // Set and actual values are logged after multiplying by 1000, with a g
                        // suffix.
                        al2.Add(string.Format("原料编号:{0},桶号:{1},设定重量:{2}g,计量重量:{3}g", formula.MaterialNo, formula.ConduitNo, formula.SetValue * 1000, formula.ActualValue * 1000));
                        Log.GetIns().WriteReadmeLog(al2, Log.LogType.Loginfo, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                        #endregion
                    }

                    #region 生成条码
                    // With a MES connected, a composed fallback barcode is set first and then
                    // replaced by the one from `GetBarcode`. If that call throws, the fallback
                    // stays.
                    if (this.systemSetting.MESExist)
                    {
                        #region Mes系统,生成的条码
                        // Example: order "W1", MachineID 3 and batch 7 give "W1" + "3" + "0007" =
                        // "W130007".
                        workOrderCompletionBarcodeModel.Barcode = QueueWorkBatch.WorkOrderNo + this.systemSetting.MachineID.ToString() + QueueWorkBatch.CurrentBatch.ToString("0000");
                        try
                        {

                            // The prefix and name passed in are both built from the machine ID.
                            workOrderCompletionBarcodeModel.Barcode = b_WeighingRecord.GetBarcode(this.systemSetting.BU_Code + this.systemSetting.MachineID.ToString(), "AWS_" + this.systemSetting.MachineID.ToString());

                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                        }

                        #endregion
                    }
                    else
                    {
                        #region 非Mes系统
                        if (this.systemSetting.CreateBarcode && this.systemSetting.PrintBarcode)
                        {
                            try
                            {
                                // With no print layout or an empty layout list, no barcode is
                                // assigned in this branch.
                                if (this.printBarcode != null)
                                {

                                    if (this.printBarcode.printCodeTypes != null && this.printBarcode.printCodeTypes.Count > 0)
                                    {
                                        // Fills each valid segment in Order sequence. TimeCode is
                                        // skipped here because its text comes from the database
                                        // below. The Text values stay on the shared printBarcode
                                        // entries between calls.
                                        foreach (PrintCodeType pr in this.printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag).OrderBy(order => order.Order))
                                        {

                                            #region switch
                                            switch (pr.Type)
                                            {
                                                // The factory code is used as is, without padding or
                                                // truncation.
                                                case "FactoryCode":
                                                    if (pr.ValidFlag)
                                                    {
                                                        pr.Text = this.systemSetting.BU_Code;

                                                    }
                                                    break;
                                                // The machine ID is cut to the segment length or
                                                // padded with leading zeros. Example: ID 7 with
                                                // length 3 gives "007"; ID 12345 gives "123".
                                                case "MachineCode":
                                                    if (pr.ValidFlag)
                                                    {
                                                        pr.Text = this.systemSetting.MachineID.ToString().Length > pr.Length ? this.systemSetting.MachineID.ToString().Substring(0, pr.Length) : this.systemSetting.MachineID.ToString().PadLeft(pr.Length, '0'); ;

                                                    }
                                                    break;
                                                // A null formula number gives zeros. A shorter one
                                                // is used unpadded, unlike the product code.
                                                // Example: "F12" with length 5 stays "F12".
                                                case "FormulaCode":
                                                    if (pr.ValidFlag)
                                                    {
                                                        pr.Text = QueueWorkBatch.FormulaNo == null ? "0".PadLeft(pr.Length, '0') : QueueWorkBatch.FormulaNo.ToString().Length <= pr.Length ? QueueWorkBatch.FormulaNo.ToString() : QueueWorkBatch.FormulaNo.ToString().Substring(0, pr.Length);
                                                    }
                                                    break;
                                                // The product number is zero-padded on the left or
                                                // truncated to the segment length.
                                                case "ProductCode":
                                                    if (pr.ValidFlag)
                                                    {
                                                        pr.Text = QueueWorkBatch.ProductNo == null ? "0".PadLeft(pr.Length, '0') : QueueWorkBatch.ProductNo.ToString().Length <= pr.Length ? QueueWorkBatch.ProductNo.ToString().PadLeft(pr.Length, '0') : QueueWorkBatch.ProductNo.ToString().Substring(0, pr.Length);
                                                    }
                                                    break;
                                                // The operator ID is truncated but never padded, and
                                                // a null ID gives an empty segment.
                                                case "OperatorCode":
                                                    if (pr.ValidFlag)
                                                    {
                                                        pr.Text = this.systemSetting.OperatorID == null ? "" : this.systemSetting.OperatorID.Length <= pr.Length ? this.systemSetting.OperatorID : this.systemSetting.OperatorID.Substring(0, pr.Length);

                                                    }
                                                    break;
                                                // The sum of the reported weights is scaled by 10000
                                                // and rounded up. Example: 1.2345 + 0.5 = 1.7345
                                                // gives 17345, which becomes "017345" for length 6
                                                // and "173" for length 3.
                                                case "WeightCode":
                                                    if (pr.ValidFlag)
                                                    {
                                                        int proportion = (int)Math.Ceiling(workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 10000); //实际重量*10000 
                                                        pr.Text = proportion.ToString().Length <= pr.Length ? proportion.ToString().PadLeft(pr.Length, '0') : proportion.ToString().Substring(0, pr.Length);

                                                    }
                                                    break;
                                            }
                                            #endregion
                                        }
                                        #region 分两次取条码（为了减少数据库调用次数）
                                        #region 1 获取单个工单条码
                                        // The valid segments flagged BarcodeFlag, joined in order,
                                        // form the key that the dated serial is looked up under.
                                        string str_barcode = string.Join("", this.printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag && ww.BarcodeFlag).OrderBy(order => order.Order).Select(bt => bt.Text));

                                        #endregion
                                        #region 2 获取递增日期条码
                                        // This format is passed when the layout has no TimeCode
                                        // entry; otherwise the entry's own format is used.
                                        string Format = "12";
                                        PrintCodeType tc = this.printBarcode.printCodeTypes.Where(ww => ww.Type == "TimeCode").FirstOrDefault();
                                        if (tc != null)
                                        {
                                            Format = tc.Format;
                                        }
                                        // One database call returns both the time head and the
                                        // next serial for this key.
                                        DataSet ds = this.b_WeighingRecord.GetPrintBarcode(Format, str_barcode);
                                        PrintCodeType sn = this.printBarcode.printCodeTypes.Where(ww => ww.Type == "SerialNumber").FirstOrDefault();
                                        // If no row comes back, the TimeCode and SerialNumber
                                        // entries keep the text left over from an earlier call.
                                        if ((ds.Tables[0]).Rows.Count > 0)
                                        {
                                            if (tc != null)
                                            {
                                                tc.Text = ds.Tables[0].Rows[0]["headTime"].ToString();
                                            }
                                            if (sn != null)
                                            {
                                                // The serial is zero-padded to its segment length
                                                // but not truncated.
                                                sn.Text = ds.Tables[0].Rows[0]["serialnumber"].ToString().PadLeft(sn.Length, '0');
                                            }
                                        }
                                        #endregion


                                        #endregion
                                        #region 获取最终条码
                                        // The final barcode joins all valid segments, including
                                        // TimeCode and SerialNumber, in their Order sequence.
                                        workOrderCompletionBarcodeModel.Barcode = string.Join("", this.printBarcode.printCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode => barcode.Text));
                                        #endregion
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure while building the layout falls back to the composed
                                // barcode, so the batch still gets one.
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                                workOrderCompletionBarcodeModel.Barcode = QueueWorkBatch.WorkOrderNo + this.systemSetting.MachineID.ToString() + QueueWorkBatch.CurrentBatch.ToString("0000");
                            }
                        }
                        else
                        {
                            // Composed barcode used when layout printing is turned off.
                            workOrderCompletionBarcodeModel.Barcode = QueueWorkBatch.WorkOrderNo + this.systemSetting.MachineID.ToString() + QueueWorkBatch.CurrentBatch.ToString("0000");
                        }
                        #endregion
                    }
                    #endregion
                    // The barcode is shown even when it is null. Batches with any error record are
                    // also added to the error-barcode list.
                    this.BarcodeNotify.Barcode = workOrderCompletionBarcodeModel.Barcode;
                    if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(alarm => alarm.IsError > 0).Count() > 0)
                    {
                        this.BarcodeNotify.AddErrorBarcode(workOrderCompletionBarcodeModel.Barcode);
                    }
                    // Storage of the record and the order's progress happens in the hand-off
                    // below.
                    this.ONO_AutoSacleBatchComplete(workOrderCompletionBarcodeModel, QueueWorkBatch);
                    #endregion
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere above means the batch is neither stored nor shown.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 控制器复位成功事件
        /// </summary>
        protected override void ONS_ControlResetComplete()
        {
            // After a controller reset, the controller's work order is cleared once the base
            // handling is done.
            try
            {
                // If the base call throws, the work-order clear on the next line is skipped and
                // only a log entry remains.
                base.ONS_ControlResetComplete();
                //清空控制器工单
                UpdateWorkOrderState("", 1);
            }
            catch (Exception ex)
            {
                // The failure is logged and not rethrown.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }


        /// <summary>
        /// 获取下位机工厂设置值
        /// </summary>
        /// <returns></returns>
        protected virtual List<SystemSettingGroup> ONS_GetFactorySettingGroups()
        {
            // Empty hook: returns null unless overridden, so callers must handle a null list.
            return null;
        }

        /// <summary>
        /// 获取设置值
        /// </summary>
        /// <returns></returns>
        protected virtual List<SystemSettingGroup> ONS_GetSystemSettingGroups()
        {
            // Returns null unless overridden, just like the factory-settings hook above.
            return null;
        }

        /// <summary>
        /// 存储字典数据-REAL 类型（用于往PLC写数据）
        /// </summary>
        /// <param name="SystemSettingType"></param>
        /// <param name="dicValue"></param>
        protected virtual void ONS_SF_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {

        }
        /// <summary>
        /// 存储字典数据-BOOL 类型（用于往PLC写数据）
        /// </summary>
        /// <param name="SystemSettingType"></param>
        /// <param name="dicValue"></param>
        protected virtual void ONS_SF_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
        }

        /// <summary>
        /// 选择tag时，返回tagNames值指示，用于参数监控或参数校准
        /// </summary>
        /// <param name="SystemSettingType"></param>
        protected virtual void ONS_SF_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
        }

        /// <summary>
        /// 手动计量倒计时
        /// </summary>
        /// <param name="times">倒计时时间--毫秒</param>
        protected void ManualMeasuringSignalCountdown(int LineNo, int times, ManualMeasuringSignal ManualMeasuringSignal)
        {
            // Returns at once. The wait runs on a BackgroundWorker thread, and the timeout signal
            // is written when the worker completes.
            try
            {
                #region 倒计时

                // The using block ends right after `RunWorkerAsync` starts the work. The completed
                // handler also disposes the worker.
                using (BackgroundWorker bgworker = new BackgroundWorker())
                {
                    // The DoWork handler only logs and sleeps, and it catches its own errors, so
                    // the completed handler always runs.
                    bgworker.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            ArrayList al3 = new ArrayList();
                            al3.Add(" 开始 倒计时");
                            Log.GetIns().WriteReadmeLog(al3, Log.LogType.Loginfo, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));



                            // The wait is in milliseconds. A negative value other than -1 makes
                            // `Sleep` throw; that is logged and the signal goes off at once, while
                            // -1 waits forever.
                            Thread.Sleep(times);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                        }
                    };
                    // `RunWorkerCompleted` is raised on the synchronization context captured by
                    // `RunWorkerAsync`; called from the WPF UI thread, it runs there.
                    bgworker.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                        #region 写日志
                        ArrayList al = new ArrayList();
                        al.Add(string.Format("{0}毫秒秒倒计时到，开始OFF 信号", times));
                        Log.GetIns().WriteReadmeLog(al, Log.LogType.Loginfo, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));
                        #endregion
                        // Writes the timeout for this line's manual signal. The base class gives
                        // no feedback on whether the write succeeded.
                        this.ONS_ManualSignalTimeOutWrite(LineNo, ManualMeasuringSignal);
                        bgworker.Dispose();
                    };
                    // Starts the countdown. Each call starts its own independent worker, so
                    // overlapping calls are not merged.
                    bgworker.RunWorkerAsync();
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Only setup failures reach this handler; errors during the wait are caught inside
                // the worker.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 获取计量批次信息
        /// </summary> 
        /// <returns></returns>
        protected WorkBatch OnL_GetScaleWoBatch(int ScaleNo)
        {
            // Stays null when the scale number is beyond the queue or the lookup fails.
            WorkBatch woBatch = null;
            try
            {
                // Example: with Count 4, ScaleNo 1 gives index 3, the newest batch, and ScaleNo 4
                // gives index 0, the oldest.
                int Count_Thx = QueueWorkBatchs.Count - ScaleNo;
                // Only the lower bound is checked. ScaleNo 0 gives index Count, so `ElementAt`
                // throws; the error is logged and null is returned.
                if (Count_Thx >= 0)
                {
                    woBatch = this.QueueWorkBatchs.ElementAt(Count_Thx);

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
            // Callers must handle null for a scale number beyond the queue.
            return woBatch;
        }
        /// <summary>
        /// 获取计量批次工单信息
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        protected WoBatchNotify OnL_GetWoBatchRealTime(int Index)
        {
            WoBatchNotify woBatchNotify = null;
            try
            {
                // Positions above 36 are rejected without reflection. Zero or negative positions
                // still go on to the name lookup.
                if (Index <= 36)
                {
                    Type type = WoBatchsRealTime.GetType();

                    PropertyInfo[] properties = type.GetProperties();
                    // Example: Index 3 looks for a property named "WoBatchNotify_NO_03". Index 123
                    // would produce "WoBatchNotify_NO_123", but the range check above never lets
                    // it get that far.
                    PropertyInfo property = properties.FirstOrDefault(x => x.Name == string.Format("WoBatchNotify_NO_{0:00}", Index));
                    if (property != null)
                    {
                        object obj = property.GetValue(this.WoBatchsRealTime, null);
                        // A property of a different type makes the cast throw; that is logged and
                        // null is returned.
                        woBatchNotify = (WoBatchNotify)obj;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
            return woBatchNotify;
        }

        /// <summary>
        /// 获取计量罐体信息
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        protected TankNotify OnS_GetTankRealTime(int Index)
        {
            TankNotify tankNotify = null;
            try
            {
                // Tank positions go up to 48. A number with no matching property returns null.
                if (Index <= 48)
                {
                    Type type = TanksRealTime.GetType();

                    PropertyInfo[] properties = type.GetProperties();
                    PropertyInfo property = properties.FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", Index));
                    // Any property whose type is not TankNotify is ignored, so null is returned
                    // for that index.
                    if (property != null && property.PropertyType.Name == "TankNotify")  //用PropertyType.Name == "TankNotify"是因为罐体有存取料标识，会存在相同序号的状态属性
                    {
                        object obj = property.GetValue(this.TanksRealTime, null);
                        tankNotify = (TankNotify)obj;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
            return tankNotify;
        }

        /// <summary>
        /// 自动计量完成事件
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel">批次数据</param>
        /// <param name="QueueWorkBatch">批次实例</param>
        protected override void ONO_AutoSacleBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch QueueWorkBatch)
        {
            // Storage and progress are in one try, so if adding the record fails, the progress
            // update is skipped.
            try
            {
                // The weighing record, with its barcode and per-row error codes, is stored first.
                AddWeighingRecord(workOrderCompletionBarcodeModel, QueueWorkBatch); //报表添加计量记录
                // Order progress is updated from the batch instance after the record is stored.
                AddWorkOrderPercent(QueueWorkBatch);//添加制令加工进度
            }
            catch (Exception ex)
            {
                // The failure is only logged, so the caller in `OnBatchRecord` goes on as if
                // storage had succeeded.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }


        #endregion
    }
}
