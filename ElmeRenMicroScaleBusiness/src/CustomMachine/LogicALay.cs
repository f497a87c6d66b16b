/*
 * Runs the batch cycle for a WPF scale control built on SwitchScale. It turns alarms into
 * per-bucket alarm marks and decides the next measuring and in-barrel flags after each batch. It
 * also records a finished batch with its barcode, and maps scale, slot or tank numbers to queued
 * batches and real-time notify objects. Batches live in QueueWorkBatchs, and scale number N reads
 * the element N places from the end, so scale 1 is the last element. OnBatchRecord later reads the
 * alarm marks set by OnL_MeasuringAlarm and by the first-scale cancel to choose error codes.
 * Device writes and settings screens are empty virtual hooks here that a subclass fills in, and
 * most methods with a body log exceptions instead of letting them escape.
 */
using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using ElmeRen.MicroScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using Common;
using DeviceService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using LogType = Common.Log.LogType;
using PrintCodeType = ElmeRen.MicroScale.Business.Common.SystemManage.PrintBarcode.PrintCodeType;

namespace ElmeRen.MicroScale.Business.CustomMachine
{
    /// <summary>
    /// Keeps no queue or work order of its own: it works on the inherited QueueWorkBatchs,
    /// CurrentWorkOrder, the two flag fields and systemSetting.
    /// </summary>
    public class LogicALay : SwitchScale
    {
        /// <summary>
        /// One window per control instance; OnBatchRecord opens it with only an OK button when
        /// recording a batch fails.
        /// </summary>
        private NotificationWindow notificationWindow = new NotificationWindow();

        /// <summary>
        /// Passes both settings objects to SwitchScale unchanged; no setup is added here.
        /// </summary>
        public LogicALay(SystemSetting systemSetting, InertiaSetting InertiaSetting) : base(systemSetting, InertiaSetting)
        {
        }

        static LogicALay()
        {
            // Makes WPF look up the default style under the LogicALay type key instead of the base
            // type's key, so a theme style written for LogicALay applies.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LogicALay), new FrameworkPropertyMetadata(typeof(LogicALay)));
        }

        #region 设备状态
      
        /// <summary>
        ///  设备状态
        /// </summary>
        /// <param name="isState"></param>
        protected virtual void ONS_DeviceSystemState(bool isState)
        {
        }
        #endregion


        /// <summary>
        /// 报警第一秤取消
        /// </summary>
        protected override void OnL_Alarm_FirstScaleBatchCannelEvent()
        {
            // The base cancel handling runs first; the steps below only adjust the first scale's
            // batch and its notify object.
            base.OnL_Alarm_FirstScaleBatchCannelEvent();
            try
            {
                // With an empty queue there is no first-scale batch, so nothing is changed.
                if (QueueWorkBatchs.Count > 0)
                {
                    // Scale 1 resolves to the last element of QueueWorkBatchs, and slot 1 to the
                    // WoBatchNotify_NO_01 property of WoBatchsRealTime.
                    WorkBatch oneWorkBatch = OnL_GetScaleWoBatch(1);
                    WoBatchNotify oneScaleNotify = OnL_GetWoBatchRealTime(1);

                    // A batch that held material counts as failed. CurrentBatch steps back by one
                    // so the increment in ONL_JudgeNextMeasuringFlag issues the same number again,
                    // and ISFailureBarrel lets that method keep a DifferentFormulaIntoBarrel flag.
                    // Example: CurrentBatch 3 drops to 2 here and returns to 3 on the next
                    // decision.
                    if (CurrentWorkOrder.WorkOrderNo != "" && !oneWorkBatch.isEmptyBarrel)
                    {
                        CurrentWorkOrder.ISFailureBarrel = true;
                        CurrentWorkOrder.CurrentBatch -= 1;
                    }

                    // Both objects are marked alarmed and zeroed. Setting isEmptyBarrel means a
                    // second cancel on the same batch fails the test above, so CurrentBatch is not
                    // stepped back twice.
                    oneScaleNotify.ScaleAlarm = true;
                    oneScaleNotify.BatchAlarm = true;
                    oneScaleNotify.Batch = 0;
                    oneWorkBatch.CurrentBatch = 0;
                    oneWorkBatch.isWeighing = false;
                    oneWorkBatch.BatchAlarm = true;
                    oneWorkBatch.isEmptyBarrel = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception here, including one from a null batch or notify object, is logged
                // and not rethrown.
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);
            }
        }

        /// <summary>
        /// 计量报警
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="BucketNo"></param>
        /// <param name="ScaleNo"></param>
        protected void OnL_MeasuringAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, WorkBatch WoBatch, WoBatchNotify woBatchRealTime)
        {
            try
            {
                // Each handled alarm first flags the batch and its notify object, but only those
                // with a non-blank work order number. It then sets per-bucket alarm types that
                // OnBatchRecord turns into error codes; any other alarm type changes nothing.
                switch (AlarmType)
                {
                    case AlarmEnum.MeasuringSurplus:
                        if (woBatchRealTime != null && !string.IsNullOrWhiteSpace(woBatchRealTime.WorkOrderNo)) woBatchRealTime.BatchAlarm = true;
                        if (WoBatch != null && !string.IsNullOrWhiteSpace(WoBatch.WorkOrderNo)) WoBatch.BatchAlarm = true;

                        // 计量过量
                        if (WoBatch != null && WoBatch.listBucketFormulas != null)
                        {
                            // The overfilled bucket gets MeasuringSurplus, and every bucket with a
                            // higher serial number gets NoMeasurement. Example: BucketNo 5 marks
                            // bucket 5 as surplus and buckets 6, 7 and up as not measured; buckets
                            // below 5 keep their alarm type.
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).ToList().ForEach(err => err.AlarmType = AlarmEnum.MeasuringSurplus);
                            // 添加没有计量桶编号
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > BucketNo).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                        }
                        break;
                    case AlarmEnum.ScaleWeightChecking:
                        if (woBatchRealTime != null && !string.IsNullOrWhiteSpace(woBatchRealTime.WorkOrderNo)) woBatchRealTime.BatchAlarm = true;
                        if (WoBatch != null && !string.IsNullOrWhiteSpace(WoBatch.WorkOrderNo)) WoBatch.BatchAlarm = true;

                        // 重量校对是整秤报警
                        if (WoBatch != null && WoBatch.listBucketFormulas != null)
                        {
                            // The bound is the first serial number of the scale, and everything
                            // from there up is marked, later scales included. Example: ScaleNo 2
                            // with EachScaleBucketNum 12 marks serial numbers 12 and above, while
                            // ScaleNo 1 gives a bound of 0 and marks every bucket.
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= (ScaleNo - 1) * systemSetting.EachScaleBucketNum).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                        }
                        break;
                    case AlarmEnum.Abnormal:
                        if (woBatchRealTime != null && !string.IsNullOrWhiteSpace(woBatchRealTime.WorkOrderNo)) woBatchRealTime.BatchAlarm = true;
                        if (WoBatch != null && !string.IsNullOrWhiteSpace(WoBatch.WorkOrderNo)) WoBatch.BatchAlarm = true;

                        // 计量异常是计算过程中报错，无法从哪里开始没有添加物料，就是整秤报警
                        if (WoBatch != null && WoBatch.listBucketFormulas != null)
                        {
                            // Uses the same bound as the weight check; with ScaleNo 3 and 12
                            // buckets per scale, serial numbers from 24 up are marked.
                            WoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= (ScaleNo - 1) * systemSetting.EachScaleBucketNum).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);
            }
        }

        /// <summary>
        /// 一个系统运行完成
        /// </summary>
        protected override void OnL_SystemRunComplete()
        {
            // Adds nothing to the base completion handling.
            base.OnL_SystemRunComplete();
        }

        #region 手动计量
        /// <summary>
        /// 下一次计量旗标
        /// <param name="queueWorkBatch">当前计量批次</param>
        /// </summary>
        protected void ONL_JudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            // Sets CurrentMeasuringFlag and CurrentInBarrelFlag from the work order state and
            // updates the queue with them. It then writes the result through the flag hook or the
            // formula hook, depending on SmartMode. An exception is logged and leaves the flags as
            // far as they had been set.
            try
            {
                ArrayList products = new ArrayList();
                products.Add("下一次计量旗标====================================================================");
                Log.GetIns().WriteReadmeLog(products, LogType.ExceptionMsgType, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                // With no active work order, a new one can be fetched only when the last flag was
                // IntoTheEmptyBarrels or SameFormulaNotIntoBarrel and ContinuousProduction is on.
                if (CurrentWorkOrder == null || CurrentWorkOrder.WorkOrderNo == "")
                {
                    if (CurrentMeasuringFlag == NextMeasuringEnum.IntoTheEmptyBarrels ||
                        CurrentMeasuringFlag == NextMeasuringEnum.SameFormulaNotIntoBarrel)
                    {
                        bool flag = false;
                        if (systemSetting.ContinuousProduction)
                        {
                            // GetWorkOrder's result says whether an order was obtained; the branch
                            // below then reads CurrentWorkOrder as that order.
                            flag = GetWorkOrder();
                        }

                        if (flag)
                        {
                            // For an IsJump order, if a batch of the same order is already queued,
                            // the fetched order is disposed and no barrel is taken in. Otherwise,
                            // and for every order without IsJump, it starts with
                            // DifferentFormulaIntoBarrel.
                            if (CurrentWorkOrder.IsJump)
                            {
                                if (QueueWorkBatchs.Where(won => won.WorkOrderNo == CurrentWorkOrder.WorkOrderNo).Count() > 0)
                                {
                                    CurrentWorkOrder.Dispose();
                                    CurrentInBarrelFlag = NextInBarrelEnum.NotIntoBarrel;
                                    CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                                }
                                else
                                {
                                    CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                                    CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                                }
                            }
                            else
                            {
                                CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                                CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                        }
                        else
                        {
                            // With no new order, measuring ends only once no queued batch is
                            // weighing or marked as an empty barrel. While any is, the flags
                            // become NotIntoBarrel and SameFormulaNotIntoBarrel.
                            if (QueueWorkBatchs.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                            {
                                CurrentInBarrelFlag = NextInBarrelEnum.MeasurementEnd;
                                CurrentMeasuringFlag = NextMeasuringEnum.MeasurementEnd;
                            }
                            else
                            {
                                CurrentInBarrelFlag = NextInBarrelEnum.NotIntoBarrel;
                                CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                            }
                        }
                    }
                    else
                    {
                        // Same end test, used when the last flag does not allow fetching a new
                        // order.
                        if (QueueWorkBatchs.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                        {
                            CurrentInBarrelFlag = NextInBarrelEnum.MeasurementEnd;
                            CurrentMeasuringFlag = NextMeasuringEnum.MeasurementEnd;
                        }
                        else
                        {
                            CurrentInBarrelFlag = NextInBarrelEnum.NotIntoBarrel;
                            CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaNotIntoBarrel;
                        }
                    }
                }
                else
                {
                    // With batches left, CurrentBatch is raised first. Example: CurrentBatch 4
                    // with FinishBatch 5 becomes 5. On the next call 5 is not below 5, so the
                    // order takes the empty-barrel branch and is disposed.
                    if (CurrentWorkOrder.CurrentBatch < CurrentWorkOrder.FinishBatch)
                    {
                        CurrentWorkOrder.CurrentBatch += 1;

                        // A pending formula change goes through UpdateFormulaDetail. If it returns
                        // true, the change is cleared and the next barrel takes the new formula.
                        // If it returns false, an empty barrel is taken in and isUpdateFormula
                        // stays set, so the update is tried again on the next call.
                        if (CurrentWorkOrder.isUpdateFormula)
                        {
                            bool isIntoBarrel = UpdateFormulaDetail(CurrentWorkOrder.WorkOrderNo);
                            if (isIntoBarrel)
                            {
                                CurrentWorkOrder.isUpdateFormula = false;
                                // 更新工单
                                CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                                CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                            }
                            else
                            {
                                CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                                CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;
                            }
                        }
                        else if (CurrentWorkOrder.ISFailureBarrel && CurrentMeasuringFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel)
                        {
                            // A failed barrel while the last flag was DifferentFormulaIntoBarrel
                            // keeps that flag, so in SmartMode UpdateEndQueue again gets true for
                            // the repeated batch.
                            CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                            CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                        }
                        else
                        {


                            // Every remaining case repeats the same formula in a new barrel.
                            CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                            CurrentMeasuringFlag = NextMeasuringEnum.SameFormulaIntoBarrel;

                        }
                        CurrentWorkOrder.ISFailureBarrel = false;
                    }
                    else if (CurrentWorkOrder.ISFailureBarrel
                        && CurrentMeasuringFlag == NextMeasuringEnum.DifferentFormulaIntoBarrel
                        && CurrentMeasuringFlag == NextMeasuringEnum.MeasuringDefault)
                    {
                        CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                        CurrentMeasuringFlag = NextMeasuringEnum.DifferentFormulaIntoBarrel;
                    }
                    else
                    {
                        // 进去空桶
                        CurrentInBarrelFlag = NextInBarrelEnum.IntoBarrel;
                        CurrentMeasuringFlag = NextMeasuringEnum.IntoTheEmptyBarrels;

                        // All batches are issued: the batch passed in is marked as an empty barrel
                        // and CurrentWorkOrder is disposed.
                        queueWorkBatch.isEmptyBarrel = true;

                        CurrentWorkOrder.Dispose();
                    }
                    // Cleared on every path with an active order, so a failed barrel affects only
                    // this one decision.
                    CurrentWorkOrder.ISFailureBarrel = false;
                }

                // The chosen flag is logged by its description before it is applied.
                ArrayList messages = new ArrayList();
                messages.Add(string.Format("判断下一次计量旗标:{0}", TypeHelper.GetIns().GetDescription(CurrentMeasuringFlag)));
                Log.GetIns().WriteReadmeLog(messages, LogType.ExceptionMsgType, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                // 写值和Scale 值处理
                switch (CurrentMeasuringFlag)
                {
                    // Every case calls UpdateEndQueue. In SmartMode the in-barrel flag is passed
                    // too, with the last argument true only for DifferentFormulaIntoBarrel;
                    // outside SmartMode only the measuring flag is passed.
                    case NextMeasuringEnum.SameFormulaIntoBarrel:
                    case NextMeasuringEnum.IntoTheEmptyBarrels:
                    case NextMeasuringEnum.SameFormulaNotIntoBarrel:
                        if (systemSetting.SmartMode)
                        {
                            UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag, CurrentInBarrelFlag, false);
                        }
                        else
                        {
                            UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag);
                        }
                        break;
                    case NextMeasuringEnum.DifferentFormulaIntoBarrel:
                        if (systemSetting.SmartMode)
                        {
                            UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag, CurrentInBarrelFlag, true);
                        }
                        else
                        {
                            UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag);
                        }

                        break;
                    case NextMeasuringEnum.MeasurementEnd:
                    case NextMeasuringEnum.MeasuringDefault:
                    default:
                        if (systemSetting.SmartMode)
                        {
                            UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag, CurrentInBarrelFlag, false);
                        }
                        else
                        {
                            UpdateEndQueue(queueWorkBatch, CurrentMeasuringFlag);
                        }
                        break;
                }

                // SmartMode sends the in-barrel flag as an integer through ONS_WriteNextFormula,
                // with no formula list and a zero manual flag; otherwise the measuring flag goes
                // through ONS_WriteNextMeasuringFlag. Both hooks are empty here, so nothing is
                // written unless a subclass overrides them.
                if (systemSetting.SmartMode)
                {
                    // 写入公式计算值
                    ONS_WriteNextFormula(null, (int)CurrentInBarrelFlag, 0);
                }
                else
                {
                    // 写入旗标
                    ONS_WriteNextMeasuringFlag(CurrentMeasuringFlag);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);
            }
        }

        /// <summary>
        /// 写入下一次计量旗标
        /// </summary>
        /// <param name="nextMeasuringEnum">旗标</param>
        protected virtual void ONS_WriteNextMeasuringFlag(NextMeasuringEnum nextMeasuringEnum)
        {
        }

        /// <summary>
        /// 写入下一次计算值
        /// </summary>
        /// <param name="ListFormulas"></param>
        /// <param name="InFlag"></param>
        /// <param name="ManualMeasuringFlag"></param>
        protected virtual void ONS_WriteNextFormula(List<FormulaDetailModel> ListFormulas, int InFlag, int ManualMeasuringFlag)
        {
        }
        #endregion

        /// <summary>
        /// 获取称重值
        /// </summary>
        protected virtual void ONS_GetWeighting()
        {

        }

        /// <summary>
        /// 数据上传
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="dicValue"></param>
        protected virtual void OnS_DataUpLoad(int LineNo, Dictionary<int, double> dicValue)
        {
        }

        /// <summary>
        /// 更新计量称重桶.
        /// </summary>
        /// <param name="ConduitSerialNo">桶序号</param>
        /// <param name="bucketWeighing">称重值</param>
        protected void OnL_UpdateQueueBucketWeighing(int Index, int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
                // Index counts from the end of the queue, as in OnL_GetScaleWoBatch, but both
                // bounds are checked. Example: with Count 3, Index 1 addresses element 2, while
                // Index 4 gives -1 and Index 0 gives 3, and both are ignored.
                int batch = QueueWorkBatchs.Count - Index;
                if (batch >= 0 && batch < QueueWorkBatchs.Count)
                {
                    WorkBatch QueueWorkBatch = QueueWorkBatchs.ElementAt(batch);
                    if (QueueWorkBatch != null && QueueWorkBatch.listBucketFormulas != null)
                    {
                        // Only the first bucket with this serial number is updated, and only if
                        // its set value is positive, so a reading for an unused bucket is dropped.
                        FormulaDetailModel CurrentFormulaDetailModel = QueueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                        if (CurrentFormulaDetailModel != null && CurrentFormulaDetailModel.SetValue > 0)
                        {
                            // The double reading is converted to decimal; a NaN or out-of-range
                            // value throws there and is logged.
                            CurrentFormulaDetailModel.ActualValue = (decimal)bucketWeighing;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);
            }
        }

        /// <summary>
        /// 记量记录.
        /// </summary>
        /// <param name="QueueWorkBatch">计量批次</param>
        protected void OnBatchRecord(WorkBatch QueueWorkBatch)
        {
            try
            {
                // A batch is recorded only while isWeighing is set and it has a formula list;
                // otherwise the method does nothing.
                if (QueueWorkBatch.isWeighing && QueueWorkBatch.listBucketFormulas != null)
                {
                    ArrayList vs = new ArrayList();
                    vs.Add(string.Format("工单:{0},批次{1}", QueueWorkBatch.WorkOrderNo, QueueWorkBatch.CurrentBatch));
                    Log.GetIns().WriteReadmeLog(vs, LogType.ExceptionMsgType, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));

                    // Collects batch identity, the operator from systemSetting, one
                    // WeighingRecordModel per dosed bucket and a barcode.
                    // listOutsideWeighingRecordModels is created empty and nothing here fills it.
                    WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();

                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();

                    workOrderCompletionBarcodeModel.ProductNo = QueueWorkBatch.ProductNo;
                    workOrderCompletionBarcodeModel.WorkOrderNo = QueueWorkBatch.WorkOrderNo;
                    workOrderCompletionBarcodeModel.Batch = QueueWorkBatch.CurrentBatch;
                    workOrderCompletionBarcodeModel.OperatorID = systemSetting.OperatorID;

                    // Buckets with a set value of zero or less get no record line but are still
                    // written to the log below.
                    foreach (FormulaDetailModel oneFormulaDetail in QueueWorkBatch.listBucketFormulas)
                    {
                        if (oneFormulaDetail.SetValue > 0)
                        {
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                            weighingRecordModel.Batch = QueueWorkBatch.CurrentBatch;
                            weighingRecordModel.MaterialNo = oneFormulaDetail.MaterialNo;
                            weighingRecordModel.MaterialName = oneFormulaDetail.MaterialName;
                            weighingRecordModel.ChannelNo = oneFormulaDetail.ConduitNo;
                            weighingRecordModel.SetValue = oneFormulaDetail.SetValue;
                            weighingRecordModel.WeighingValue = oneFormulaDetail.ActualValue;
                           
                            // Alarm types map to error codes. MeasuringSurplus gives 1 and names
                            // the bucket in AlarmStation. Abnormal and NoMeasurement give 2 and
                            // record the set value as the weight. The timing, motor and other
                            // alarms listed count as no error, and any unlisted type leaves both
                            // codes unassigned here.
                            switch (oneFormulaDetail.AlarmType)
                            {
                                case AlarmEnum.None:
                                case AlarmEnum.TimeOut:
                                case AlarmEnum.MotorOverload:
                                case AlarmEnum.StableTimeOut:
                                case AlarmEnum.OtherAlarm:
                                    weighingRecordModel.IsError = 0;
                                    weighingRecordModel.PrintError = 0;
                                    break;
                                case AlarmEnum.MeasuringSurplus:
                                    // Each surplus bucket overwrites AlarmStation, so with several
                                    // only the last one in list order remains, for example (7).
                                    workOrderCompletionBarcodeModel.AlarmStation = string.Format("({0})", oneFormulaDetail.ConduitSerialNo);
                                    weighingRecordModel.IsError = 1;
                                    weighingRecordModel.PrintError = 1;
                                    break;
                                case AlarmEnum.Abnormal:
                                    weighingRecordModel.IsError = 2; // 异常
                                    weighingRecordModel.PrintError = 2;
                                    weighingRecordModel.WeighingValue = oneFormulaDetail.SetValue;
                                    break;
                                case AlarmEnum.NoMeasurement:
                                    weighingRecordModel.IsError = 2; // 未计量
                                    weighingRecordModel.PrintError = 2;
                                    weighingRecordModel.WeighingValue = oneFormulaDetail.SetValue;
                                    break;
                            }
                            // ChannelNo_Sort carries the bucket serial number alongside the
                            // ConduitNo channel.
                            weighingRecordModel.ChannelNo_Sort = oneFormulaDetail.ConduitSerialNo;

                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecordModel);
                        }

                        ArrayList ally = new ArrayList();
                        // Set and actual values are multiplied by 1000 for the gram label, so
                        // 0.125 is logged as 125g.
                        ally.Add(string.Format("原料编号:{0},桶号:{1},设定重量:{2}g,计量重量:{3}g", oneFormulaDetail.MaterialNo, oneFormulaDetail.ConduitNo, oneFormulaDetail.SetValue * 1000, oneFormulaDetail.ActualValue * 1000));
                        Log.GetIns().WriteReadmeLog(ally, LogType.ExceptionMsgType, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                    }

                    // With MES, the default barcode is built first and then replaced by the
                    // service result, so a failed service call keeps the default.
                    if (systemSetting.MESExist)
                    {
                        // The default is work order, machine ID and a four-digit batch. Example:
                        // work order WO12, machine 3 and batch 7 give WO1230007; batch 12345 keeps
                        // all five digits.
                        workOrderCompletionBarcodeModel.Barcode = string.Format("{0}{1}{2:0000}", QueueWorkBatch.WorkOrderNo, systemSetting.MachineID, QueueWorkBatch.CurrentBatch);
                        try
                        {
                            workOrderCompletionBarcodeModel.Barcode = b_WeighingRecord.GetBarcode(systemSetting.BU_Code + systemSetting.MachineID, "AWS_" + systemSetting.MachineID);//获取条码
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.LiveBindErrorLog);
                        }
                    }
                    else
                    {
                        // Segment-based barcodes are built only when barcodes are both created and
                        // printed and the factory code matches this value in any case; otherwise
                        // the default format is used.
                        if (systemSetting.CreateBarcode && systemSetting.PrintBarcode && systemSetting.FactoryCode.ToUpper() == "LANTEBEX")
                        {
                            try
                            {
                                // With no printBarcode or no code types, Barcode is not assigned
                                // on this path.
                                if (this.printBarcode != null)
                                {

                                    string productCode = "";

                                    if (this.printBarcode.printCodeTypes != null && this.printBarcode.printCodeTypes.Count > 0)
                                    {

                                        // The first pass fills Text for each valid segment other
                                        // than TimeCode, in Order. SerialNumber and unknown types
                                        // keep their previous Text. These Text values sit on the
                                        // printBarcode objects held by the control, so they carry
                                        // over from one batch to the next.
                                        foreach (var oneCodeType in this.printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag).OrderBy(order => order.Order))
                                        {
                                            switch (oneCodeType.Type)
                                            {
                                                case "FactoryCode":  // 工厂代码
                                                    if (oneCodeType.ValidFlag)
                                                    {
                                                        oneCodeType.Text = systemSetting.BU_Code;
                                                    }
                                                    break;
                                                case "MachineCode":  // 机台号
                                                    if (oneCodeType.ValidFlag)
                                                    {
                                                        // A value that is too long keeps its leading
                                                        // characters, and a short one is zero-padded on the
                                                        // left. Example: with Length 3, MachineID 7 gives
                                                        // 007 and 12345 gives 123.
                                                        oneCodeType.Text = systemSetting.MachineID.ToString().Length > oneCodeType.Length ? systemSetting.MachineID.ToString().Substring(0, oneCodeType.Length) : systemSetting.MachineID.ToString().PadLeft(oneCodeType.Length, '0');
                                                    }
                                                    break;
                                                case "FormulaCode":  // 配方编码
                                                    if (oneCodeType.ValidFlag)
                                                    {
                                                        // A formula number shorter than Length is used
                                                        // without padding, unlike the product code; null
                                                        // gives Length zeros.
                                                        oneCodeType.Text = QueueWorkBatch.FormulaNo == null ? "0".PadLeft(oneCodeType.Length, '0') : QueueWorkBatch.FormulaNo.ToString().Length <= oneCodeType.Length ? QueueWorkBatch.FormulaNo.ToString() : QueueWorkBatch.FormulaNo.ToString().Substring(0, oneCodeType.Length);
                                                    }
                                                    break;
                                               
                                                case "ProductCode":  // 产品代码
                                                    if (oneCodeType.ValidFlag)
                                                    {
                                                        // The product number is zero-padded to Length or cut
                                                        // to its first Length characters; null gives all
                                                        // zeros.
                                                        oneCodeType.Text = QueueWorkBatch.ProductNo == null ? "0".PadLeft(oneCodeType.Length, '0') : QueueWorkBatch.ProductNo.ToString().Length <= oneCodeType.Length ? QueueWorkBatch.ProductNo.ToString().PadLeft(oneCodeType.Length, '0') : QueueWorkBatch.ProductNo.ToString().Substring(0, oneCodeType.Length);
                                                    }
                                                    break;
                                                case "OperatorCode":  // 操作工代码
                                                    if (oneCodeType.ValidFlag)
                                                    {
                                                        // A null operator gives an empty segment, which
                                                        // shortens the barcode; a longer ID is cut to
                                                        // Length.
                                                        oneCodeType.Text = (systemSetting.OperatorID == null) ? "" : systemSetting.OperatorID.Length <= oneCodeType.Length ? systemSetting.OperatorID : systemSetting.OperatorID.Substring(0, oneCodeType.Length);
                                                    }
                                                    break;
                                                case "WeightCode":  // 重量码
                                                    if (oneCodeType.ValidFlag)
                                                    {
                                                        // The sum of recorded weights, which include set
                                                        // values for Abnormal and NoMeasurement buckets, is
                                                        // multiplied by 10000 and rounded up. Example: 0.5
                                                        // and 0.73456 sum to 1.23456, giving 12346, shown as
                                                        // 012346 for Length 6. A longer number keeps its
                                                        // leading digits.
                                                        int Weight = (int)Math.Ceiling(workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 10000);

                                                        oneCodeType.Text = (Weight.ToString().Length <= oneCodeType.Length) ? Weight.ToString().PadLeft(oneCodeType.Length, '0') : Weight.ToString().Substring(0, oneCodeType.Length);

                                                    }
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }


                                        // The key for the serial lookup joins only the segments
                                        // that are valid, flagged BarcodeFlag and not TimeCode, in
                                        // Order.
                                        productCode = string.Join("", this.printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag && ww.BarcodeFlag).OrderBy(order => order.Order).Select(bt => bt.Text));
                                        // The time head is "12" unless a TimeCode segment exists,
                                        // in which case its Format is used.
                                        string headTime = "12";
                                        PrintCodeType timeCodeType = this.printBarcode.printCodeTypes.Where(ww => ww.Type == "TimeCode").FirstOrDefault();
                                        if (timeCodeType != null)
                                        {
                                            headTime = timeCodeType.Format;
                                        }
                                        // GetPrintBarcode receives the time head and the key and
                                        // returns a DataSet whose first table is read below.
                                        DataSet serialnumber = b_WeighingRecord.GetPrintBarcode(headTime, productCode);

                                        PrintCodeType serialnumberCodeType = this.printBarcode.printCodeTypes.Where(ww => ww.Type == "SerialNumber").FirstOrDefault();


                                        // Only the first row is used, through its headTime and
                                        // serialnumber columns; with no rows, both segments keep
                                        // their earlier Text.
                                        if (serialnumber.Tables[0].Rows.Count > 0)
                                        {
                                            if (timeCodeType != null)
                                            {
                                                timeCodeType.Text = serialnumber.Tables[0].Rows[0]["headTime"].ToString();
                                            }

                                            if (serialnumberCodeType != null)
                                            {
                                                // The serial number is zero-padded on the left to
                                                // its segment Length.
                                                serialnumberCodeType.Text = serialnumber.Tables[0].Rows[0]["serialnumber"].ToString().PadLeft(serialnumberCodeType.Length, '0');
                                            }
                                        }

                                        // The final barcode joins every valid segment in Order,
                                        // now including TimeCode and SerialNumber, whether or not
                                        // BarcodeFlag is set.
                                        workOrderCompletionBarcodeModel.Barcode = string.Join("", this.printBarcode.printCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode => barcode.Text));
                                    }
                                }
                            }
                            catch (Exception bex)
                            {
                                Log.GetIns().WriteErrorLog(bex, LogType.SASEErrorLogType);
                                // Any failure while building the segments falls back to the
                                // default work order, machine and batch format.
                                workOrderCompletionBarcodeModel.Barcode = string.Format("{0}{1}{2:0000}", QueueWorkBatch.WorkOrderNo, systemSetting.MachineID, QueueWorkBatch.CurrentBatch);
                            }

                        }
                        else
                        {
                            workOrderCompletionBarcodeModel.Barcode = string.Format("{0}{1}{2:0000}", QueueWorkBatch.WorkOrderNo, systemSetting.MachineID, QueueWorkBatch.CurrentBatch);
                        }
                    }
                    // 读取条码，单号+设备号+0000 
                    BarcodeNotify.Barcode = workOrderCompletionBarcodeModel.Barcode;

                    // A batch with any error code above zero also has its barcode added to the
                    // error list before the record is saved.
                    if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(alarm => alarm.IsError > 0).Count() > 0)
                    {
                        // 出现错误的称量条码
                        BarcodeNotify.AddErrorBarcode(workOrderCompletionBarcodeModel.Barcode);
                    }
                    // 第一保存将数据保存到数据库
                    ONO_AutoSacleBatchComplete(workOrderCompletionBarcodeModel, QueueWorkBatch);
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);
                // The failure is shown through notificationWindow with only an OK button; the
                // returned result is not used.
                MessageBoxResult boxResult = notificationWindow.Open("记录数据失败!", type: NotificationShowType.OnlyOKButton);
            }
        }
        /// <summary>
        /// 控制清零完成
        /// 1、窗体称量复位
        /// 2、秤、搅拌机清零完成
        /// </summary>
        protected override void ONS_ControlResetComplete()
        {
            try
            {
                // Base reset handling runs first; after it, the work order state is updated with
                // an empty work order number and 1. An exception in either step is logged.
                base.ONS_ControlResetComplete();

                UpdateWorkOrderState("", 1);
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);

            }
        }

        /// <summary>
        /// 工厂的参数设置
        /// </summary>
        protected virtual List<SystemSettingGroup> ONS_GetFactorySettingGroups()
        {
            // The base gives no factory setting groups; a subclass overrides this to supply them.
            return null;
        }
        /// <summary>
        /// 系统设置参数 
        /// </summary>
        protected virtual List<SystemSettingGroup> ONS_GetSystemSettingGroups()
        {
            // The base gives no system setting groups either; a subclass overrides this to supply
            // them.
            return null;
        }
        /// <summary>
        /// 保存窗体值(double)到File里
        /// </summary>
        protected virtual void ONS_SF_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
        }
        /// <summary>
        /// 保存窗体值(bool)到File里
        /// </summary>
        protected virtual void ONS_SF_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
        }
        /// <summary>
        /// 选中设置标签
        /// </summary>
        protected virtual void ONS_SF_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
        }

        /// <summary>
        /// 手动计量
        /// </summary>
        /// <param name="LineNo"></param>
        /// <param name="times"></param>
        /// <param name="ManualMeasuringSignal"></param>
        protected void ManualMeasuringSignalCountdown(int LineNo, int times, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                RunWorkerCompletedEventHandler cw = null;
                // The wait runs on a BackgroundWorker so the caller is not blocked for the given
                // number of milliseconds.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            ArrayList Cgs = new ArrayList();
                            Cgs.Add(" 开始 倒计时");
                            Log.GetIns().WriteReadmeLog(Cgs, LogType.ExceptionMsgType, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));
                            // times is in milliseconds. A negative value other than -1 makes
                            // Thread.Sleep throw; that exception is logged, and the completion
                            // handler still runs.
                            Thread.Sleep(times);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);
                        }
                    };

                    // When the wait ends, the handler logs and calls ONS_ManualSignalTimeOutWrite
                    // with the line and signal. BackgroundWorker raises this event through the
                    // synchronization context captured at start, which is the UI thread when the
                    // method is called from it.
                    worker.RunWorkerCompleted += cw = (send, args) =>
                    {
                        ArrayList Cgs = new ArrayList();
                        Cgs.Add(string.Format("{0}毫秒秒倒计时到，开始OFF 信号", times));
                        Log.GetIns().WriteReadmeLog(Cgs, LogType.ExceptionMsgType, TypeHelper.GetIns().GetDescription(LogTypeEnum.ManualMeasuring));
                        // 计时器到时间取消手动计量信号
                        ONS_ManualSignalTimeOutWrite(LineNo, ManualMeasuringSignal);
                        worker.Dispose();
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);
            }
        }

        #region
        /// <summary>
        /// 获取秤批次
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <returns></returns>
        protected WorkBatch OnL_GetScaleWoBatch(int ScaleNo)
        {
            WorkBatch QueueWorkBatch = null;
            try
            {
                // Scale numbers count back from the end of the queue: with 4 batches, ScaleNo 1
                // gives element 3 and ScaleNo 4 gives element 0. A ScaleNo above Count returns
                // null. A ScaleNo of 0 or less makes ElementAt throw, which is logged, and null is
                // returned.
                int batch = QueueWorkBatchs.Count - ScaleNo;

                if (batch >= 0)
                {
                    QueueWorkBatch = QueueWorkBatchs.ElementAt(batch);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);
            }
            return QueueWorkBatch;
        }

        /// <summary>
        /// 获取一个秤批次过程映射
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        protected WoBatchNotify OnL_GetWoBatchRealTime(int Index)
        {
            WoBatchNotify oneScaleNotify = null;
            try
            {
                // Slots are found by property name on WoBatchsRealTime through reflection, with a
                // two-digit index, so 5 looks for WoBatchNotify_NO_05. An index above 36, or one
                // with no matching property, returns null.
                if (Index <= 36)
                {
                    Type type = WoBatchsRealTime.GetType();
                    System.Reflection.PropertyInfo MyTypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("WoBatchNotify_NO_{0:00}", Index));

                    if (MyTypePropertyInfo != null)
                    {
                        object value = MyTypePropertyInfo.GetValue(WoBatchsRealTime, null);
                        oneScaleNotify = (WoBatchNotify)value;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);
            }
            return oneScaleNotify;
        }

        /// <summary>
        /// 获取一个Tank映射
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        protected TankNotify OnS_GetTankRealTime(int Index)
        {
            TankNotify oneScaleNotify = null;
            try
            {
                // Same reflection lookup against TanksRealTime, with names like TankNotify_NO_07
                // and a limit of 48. A matching property is used only if its type is named
                // TankNotify.
                if (Index <= 48)
                {
                    Type type = TanksRealTime.GetType();
                    System.Reflection.PropertyInfo MyTypePropertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", Index));

                    if (MyTypePropertyInfo != null && MyTypePropertyInfo.PropertyType.Name == "TankNotify")
                    {
                        object value = MyTypePropertyInfo.GetValue(TanksRealTime, null);
                        oneScaleNotify = (TankNotify)value;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);
            }
            return oneScaleNotify;
        }

        #endregion

        /// <summary>
        /// 在BeginInfo初始化后添加自动称批次完成事件
        /// </summary> 
        protected override void ONO_AutoSacleBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch QueueWorkBatch)
        {
            try
            {
                // The weighing record is added before the work order progress. If
                // AddWeighingRecord throws, AddWorkOrderPercent is skipped and the error is only
                // logged.
                AddWeighingRecord(workOrderCompletionBarcodeModel, QueueWorkBatch);

                AddWorkOrderPercent(QueueWorkBatch);
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.SASEErrorLogType);

            }
        }
    }
}
