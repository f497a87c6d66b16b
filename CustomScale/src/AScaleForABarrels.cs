/*
 * Runs a line of scales, one per bucket, that work batches move along one station per weighing
 * cycle, tracked in the inherited QueueWorkBatchs queue. Scale number N maps to queue position
 * Count − N, so the tail (newest batch) sits at scale 1 and the head (oldest) at the highest
 * scale. Measuring and weighing events write actual weights into the bucket formulas of the
 * matching batch. Alarm events tag those formulas and the batch, and display refreshes read the
 * values back into per-scale notify objects found by reflection. When a final weighing arrives,
 * the head batch is dequeued, turned into weighing records with a barcode and saved, and an empty
 * non-weighing batch is enqueued at the tail, so each dequeue is matched by one enqueue.
 */
using AutoScale.BLL;
using AutoScale.Model;
using AutoScale.BLL.Forms;
using CustomScale.Business.Common;
using CustomScale.Business.Common.SystemManage;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.CustomModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Common;
using CustomScale.Business.PropertyUI;

namespace CustomScale
{
    /// <summary>
    /// A SwitchScale variant in which bucket (conduit serial) numbers and scale numbers coincide:
    /// ON_CM_FormulaWrite copies one into the other, and the weighing handlers use each dictionary
    /// key as both.
    /// </summary>
    public class AScaleForABarrels : SwitchScale
    {
        /// <summary>
        /// 当一个控件的样式未被显式定义时，作为这个控件的一个隐式样式的 Key(类型type分类型添加进资源字典)
        /// </summary>
        static AScaleForABarrels()
        {
            // Using typeof(CustomTemplate) as the key, rather than this class, makes the control
            // take whatever implicit style the resource dictionaries define for CustomTemplate.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AScaleForABarrels), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AScaleForABarrels(Common.PrintBarcode printBarcode, Common.PrintBarcode printErrorBarcode, SystemSetting systemSetting)
            : base(printBarcode, printErrorBarcode, systemSetting)
        {
        }

        /// <summary>
        /// 秤称重数据上传 20150918 
        /// </summary>
        protected override void ON_VO_BucketWeighingValue(int LineNO, Dictionary<int, double> dicValues)
        {
            // An exception at any step below is only logged, and the steps after it do not run for
            // this cycle, including the tail enqueue and the next-measuring judgment.
            try
            {
                // The base handler runs before the queue is touched, so it sees the queue as it
                // was before this cycle's shift.
                base.ON_VO_BucketWeighingValue(LineNO, dicValues);

                // Each key is used both as the scale number, which selects the batch at position
                // Count − key, and as the conduit serial number inside that batch. For example,
                // with 5 queued batches, key 2 updates bucket 2 of the batch at position 3.
                foreach (int bNO in dicValues.Keys)
                {
                    UpdateQueueBucketWeighing(bNO, bNO, dicValues[bNO]);//为数组中的称重赋值
                }

                WorkBatch workQueueWorkBatch = new WorkBatch();
                // Dequeue takes the head, the batch at the highest scale number. It runs after the
                // loop above, so that batch's final weights are already written in.
                workQueueWorkBatch = QueueWorkBatchs.Dequeue();//取出队列数据
                //如果当前工单称重，桶中有投料
                if (workQueueWorkBatch.isWeighing && workQueueWorkBatch.listBucketFormulas != null)
                {
                    // The completion record is built only for a batch that was weighing and has
                    // formulas. Empty batches are still dequeued, but nothing is saved for them.
                    WorkOrderCompletionBarcodeModel completionBarcode = new WorkOrderCompletionBarcodeModel();//生产条码实体
                    completionBarcode.listWeighingRecordModels = new List<WeighingRecordModel>();//称重记录
                    completionBarcode.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();//称重记录

                    completionBarcode.ProductNo = workQueueWorkBatch.ProductNo;
                    completionBarcode.WorkOrderNo = workQueueWorkBatch.WorkOrderNo;
                    completionBarcode.Batch = workQueueWorkBatch.CurrentBatch;
                    completionBarcode.OperatorID = systemSetting.OperatorID;

                    //遍历桶中称重
                    foreach (FormulaDetailModel bucketFormula in workQueueWorkBatch.listBucketFormulas)
                    {
                        // Only buckets with a positive set value produce a record. Zero-set
                        // buckets are not logged and add nothing to the WeightCode total below.
                        if (bucketFormula.SetValue > 0)
                        {
                            WeighingRecordModel weighing = new WeighingRecordModel();
                            weighing.Batch = workQueueWorkBatch.CurrentBatch;
                            weighing.MaterialNo = bucketFormula.MaterialNo;
                            weighing.MaterialName = bucketFormula.MaterialName;
                            weighing.ChannelNo = bucketFormula.ConduitNo;
                            weighing.SetValue = bucketFormula.SetValue;
                            weighing.WeighingValue = bucketFormula.ActualValue;

                            // IsError and PrintError share one scale: 0 for alarms that still keep
                            // the measured weight, 1 for surplus and weight-check alarms, and 2
                            // for abnormal or unmeasured buckets.
                            switch (bucketFormula.AlarmType)
                            {
                                case AlarmEnum.None:
                                case AlarmEnum.TimeOut:
                                case AlarmEnum.MotorOverload:
                                case AlarmEnum.StableTimeOut:
                                case AlarmEnum.OtherAlarm:
                                    weighing.IsError = 0;
                                    weighing.PrintError = 0;
                                    break;
                                case AlarmEnum.MeasuringSurplus:
                                    // AlarmStation is overwritten by each alarming bucket in list
                                    // order, so the last one wins. Parentheses mark a surplus and
                                    // square brackets mark a weight-check alarm; bucket 3 gives
                                    // "(3)" or "[3]".
                                    completionBarcode.AlarmStation = string.Format("({0})", bucketFormula.ConduitSerialNo);
                                    weighing.IsError = 1;
                                    weighing.PrintError = 1;
                                    break;
                                case AlarmEnum.ScaleWeightChecking:
                                    completionBarcode.AlarmStation = string.Format("[{0}]", bucketFormula.ConduitSerialNo);
                                    weighing.IsError = 1;
                                    weighing.PrintError = 1;
                                    break;
                                case AlarmEnum.Abnormal:
                                    weighing.IsError = 2;
                                    weighing.PrintError = 2;
                                    // For Abnormal and NoMeasurement the set value replaces the
                                    // measured weight, so the saved weight and the WeightCode sum
                                    // use the target for those buckets.
                                    weighing.WeighingValue = bucketFormula.SetValue;
                                    break;
                                case AlarmEnum.NoMeasurement:
                                    weighing.IsError = 2;
                                    weighing.PrintError = 2;
                                    weighing.WeighingValue = bucketFormula.SetValue;
                                    break;
                            }
                            weighing.ChannelNo_Sort = bucketFormula.ConduitSerialNo;
                            completionBarcode.listWeighingRecordModels.Add(weighing);

                            arrLog = new System.Collections.ArrayList();
                            // The logged set and measured values are the stored values multiplied
                            // by 1000.
                            arrLog.Add(string.Format("原料编号：{0},桶号{1}，设定重量{2},计量重量{3},工单号{4},批次号{5}", bucketFormula.MaterialNo, bucketFormula.ConduitNo, bucketFormula.SetValue * 1000, bucketFormula.ActualValue * 1000, completionBarcode.WorkOrderNo, completionBarcode.Batch));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Unusual, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                        }
                    }
                    // With MES present, the barcode comes from b_WeighingRecord.GetBarcode. The
                    // printBarcode segments are not used on this path.
                    if (systemSetting.MESExist)
                    {
                        // The fallback is composed first and survives if GetBarcode throws. For
                        // example, work order "W12", MachineID 5 and batch 7 give "W1250007",
                        // because the batch is padded to four digits.
                        completionBarcode.Barcode = workQueueWorkBatch.WorkOrderNo + systemSetting.MachineID + workQueueWorkBatch.CurrentBatch.ToString("0000");
                        try
                        {
                            completionBarcode.Barcode = b_WeighingRecord.GetBarcode(systemSetting.BU_Code + systemSetting.MachineID, "AWS_" + systemSetting.MachineID);
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                        }
                    }
                    else
                    {
                        // A segment-built barcode is made only when both creating and printing are
                        // enabled; otherwise the fallback format below is used.
                        if (systemSetting.CreateBarcode && systemSetting.PrintBarcode)
                        {
                            try
                            {
                                // If printBarcode is null or has no segments, Barcode is not
                                // assigned on this path.
                                if (printBarcode != null)
                                {
                                    if (printBarcode.printCodeTypes != null && printBarcode.printCodeTypes.Count > 0)
                                    {
                                        // Valid non-TimeCode segments are filled in Order. Segment
                                        // types not listed in the switch, such as SerialNumber,
                                        // keep whatever Text they already hold.
                                        foreach (Common.PrintBarcode.PrintCodeType code in printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag).OrderBy(order => order.Order))
                                        {
                                            string CTitle = code.Type;
                                            switch (CTitle)
                                            {
                                                case "FactoryCode":
                                                    if (code.ValidFlag)
                                                    {
                                                        code.Text = systemSetting.BU_Code;
                                                    }
                                                    break;
                                                case "MachineCode":
                                                    if (code.ValidFlag)
                                                    {
                                                        // A MachineID longer than the segment keeps its
                                                        // leading characters; a shorter one is left-padded
                                                        // with zeros. With Length 3, MachineID 7 gives "007"
                                                        // and 12345 gives "123".
                                                        code.Text = systemSetting.MachineID.ToString().Length > code.Length ? systemSetting.MachineID.ToString().Substring(0, code.Length) : systemSetting.MachineID.ToString().PadLeft(code.Length, '0');
                                                    }
                                                    break;
                                                case "FormulaCode":
                                                    if (code.ValidFlag)
                                                    {
                                                        // A null FormulaNo gives all zeros of the segment
                                                        // length. Otherwise the same pad-or-truncate rule as
                                                        // MachineCode applies.
                                                        code.Text = workQueueWorkBatch.FormulaNo == null ? "0".PadLeft(code.Length, '0') : workQueueWorkBatch.FormulaNo.ToString().Length <= code.Length ? workQueueWorkBatch.FormulaNo.ToString().PadLeft(code.Length, '0') : workQueueWorkBatch.FormulaNo.ToString().Substring(0, code.Length);
                                                    }
                                                    break;
                                                case "ProductCode":
                                                    if (code.ValidFlag)
                                                    {
                                                        code.Text = workQueueWorkBatch.ProductNo == null ? "0".PadLeft(code.Length, '0') : workQueueWorkBatch.ProductNo.ToString().Length <= code.Length ? workQueueWorkBatch.ProductNo.ToString().PadLeft(code.Length, '0') : workQueueWorkBatch.ProductNo.ToString().Substring(0, code.Length);
                                                    }
                                                    break;
                                                case "OperatorCode":
                                                    if (code.ValidFlag)
                                                    {
                                                        // OperatorID is truncated but never padded, so a
                                                        // short ID makes this segment shorter than Length,
                                                        // and the later segments shift left in the joined
                                                        // barcode.
                                                        code.Text = systemSetting.OperatorID == null ? "" : systemSetting.OperatorID.Length <= code.Length ? systemSetting.OperatorID : systemSetting.OperatorID.Substring(0, code.Length);
                                                    }
                                                    break;
                                                case "WeightCode":
                                                    if (code.ValidFlag)
                                                    {
                                                        // The weights are summed, multiplied by 10000 and
                                                        // rounded up. For example, 1.2345 + 0.5 = 1.7345
                                                        // gives 17345; with Length 6 that becomes "017345",
                                                        // and with Length 4 it becomes "1734".
                                                        int Result = (int)Math.Ceiling(completionBarcode.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 10000);
                                                        code.Text = Result.ToString().Length <= code.Length ? Result.ToString().PadLeft(code.Length, '0') : Result.ToString().Substring(0, code.Length);
                                                    }
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        //流水号
                                        string barcodeText = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag && ww.BarcodeFlag).OrderBy(order => order.Order).Select(bt => bt.Text));
                                        // This format is passed only when no TimeCode segment
                                        // exists; a TimeCode segment supplies its own Format.
                                        string barcodeFormat = "12";

                                        Common.PrintBarcode.PrintCodeType TimeCode = printBarcode.printCodeTypes.Where(ww => ww.Type == "TimeCode").FirstOrDefault();
                                        if (TimeCode != null)
                                        {
                                            barcodeFormat = TimeCode.Format;
                                        }
                                        // The query gets the BarcodeFlag segments joined in Order.
                                        // TimeCode is excluded, and SerialNumber, if flagged,
                                        // contributes the Text it held before this call, because
                                        // it is filled only afterwards.
                                        DataSet ds = b_WeighingRecord.GetPrintBarcode(barcodeFormat, barcodeText);
                                        Common.PrintBarcode.PrintCodeType SerialNumber = printBarcode.printCodeTypes.Where(ww => ww.Type == "SerialNumber").FirstOrDefault();
                                        // If the first table has no rows, TimeCode and
                                        // SerialNumber keep their previous Text. If the DataSet
                                        // has no table at all, the exception falls through to the
                                        // fallback below.
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            if (TimeCode != null)
                                            {
                                                TimeCode.Text = ds.Tables[0].Rows[0]["headTime"].ToString();
                                            }

                                            if (SerialNumber != null)
                                            {
                                                // The serial number is left-padded to the segment
                                                // length but not truncated when it is longer.
                                                SerialNumber.Text = ds.Tables[0].Rows[0]["serialnumber"].ToString().PadLeft(SerialNumber.Length, '0');
                                            }
                                        }
                                        // The final barcode joins every valid segment in Order,
                                        // including TimeCode. BarcodeFlag is ignored here, so
                                        // segments left out of the query text still appear.
                                        completionBarcode.Barcode = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode => barcode.Text));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.Trace);
                                // Any failure while building from segments falls back to work
                                // order + machine + four-digit batch.
                                completionBarcode.Barcode = workQueueWorkBatch.WorkOrderNo + systemSetting.MachineID + workQueueWorkBatch.CurrentBatch.ToString("0000");
                            }
                        }
                        else
                        {
                            completionBarcode.Barcode = workQueueWorkBatch.WorkOrderNo + systemSetting.MachineID + workQueueWorkBatch.CurrentBatch.ToString("0000");
                        }
                    }
                    // The barcode is published even when it is unassigned on the printBarcode
                    // path.
                    BarcodeNotify.Barcode = completionBarcode.Barcode;
                    // A batch counts as an error barcode if any bucket record has IsError 1 or 2.
                    if (completionBarcode.listWeighingRecordModels.Where(alarm => alarm.IsError > 0).Count() > 0)
                        BarcodeNotify.AddErrorBarcode(completionBarcode.Barcode);

                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("保存称量纪录");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Unusual, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));

                    // The record set and the dequeued batch are passed together, so the saved
                    // records can be tied to the batch's work order and formula.
                    AddWeighingRecord(completionBarcode, workQueueWorkBatch);//添加称重记录
                }
                // The tail, read before the new empty batch is added, is the batch that occupied
                // scale 1 during this cycle. An empty queue logs an empty work order and batch 0.
                WorkBatch lastBatch = this.QueueWorkBatchs.LastOrDefault();

                arrLog = new System.Collections.ArrayList();
                arrLog.Add("======================================================");
                arrLog.Add(string.Format("第一称位当前工单号{0},当前批次号{1}", lastBatch != null ? lastBatch.WorkOrderNo : "", lastBatch != null ? lastBatch.CurrentBatch : 0));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Unusual, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                // The new batch has isWeighing false. It enters at scale 1 and is handed to the
                // next-measuring judgment.
                WorkBatch NonQueueWorkBatch = new WorkBatch();//第五个
                NonQueueWorkBatch.isWeighing = false;

                this.QueueWorkBatchs.Enqueue(NonQueueWorkBatch);//队尾放入空的,队列中没有存满，如果队列中存满了这里就要改成第五个数据了

                ON_VO_JudgeNextMeasuringFlag(NonQueueWorkBatch);
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Trace);
            }
        }

        /// <summary>
        /// 更新队列的称
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="ConduitSerialNo"></param>
        /// <param name="bucketWeighing"></param>
        private void UpdateQueueBucketWeighing(int ScaleNo, int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
                // Same mapping as everywhere else: scale N is position Count − N. Keys outside
                // 1..Count are ignored silently; for example, Count 4 with key 5 gives −1.
                int workBatchIndex = QueueWorkBatchs.Count - ScaleNo;//横着放
                if (workBatchIndex >= 0 && workBatchIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch queueWorkBatch = QueueWorkBatchs.ElementAt(workBatchIndex);
                    if (queueWorkBatch!=null&&queueWorkBatch.listBucketFormulas != null)
                    {
                        FormulaDetailModel bucketFormula = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                        if (bucketFormula != null)
                        {
                            // Converting double to decimal throws OverflowException for NaN,
                            // infinity or out-of-range values. That exception is caught below and
                            // the bucket keeps its old value.
                            bucketFormula.ActualValue = (decimal)bucketWeighing;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Trace);
            }
        }

        protected override void ON_VO_JudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            base.ON_VO_JudgeNextMeasuringFlag(queueWorkBatch);
        }

        /// <summary>
        /// 实时更新称重计量秤的显示(物料号、设定重量、实际重量等数据)工单批次进度 20150922 
        /// </summary>
        protected override void ON_VO_RefreshWorkOrderBatchSchedule()
        {
            try
            {
                Type type = this.MeasuringRealValue.GetType();
                // Position i counts from the head, so index = Count − i is the scale number. With
                // Count 4, i 0 is scale 4 and i 3 is scale 1.
                int workBatchIndex = this.QueueWorkBatchs.Count; //倒着放
                for (int i = 0; i < QueueWorkBatchs.Count; i++)
                {
                    PropertyInfo propertyInfo = null;
                    WorkBatch queueWorkBatch = QueueWorkBatchs.ElementAt(i);

                    int index = workBatchIndex - i;
                    // The property is found by name with a two-digit number, e.g.
                    // "MeasuringScaleRealValue_NO_03" for scale 3. Scales without such a property
                    // are skipped.
                    propertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("MeasuringScaleRealValue_NO_{0:00}", index));//设置了某秤的值
                    if (propertyInfo != null)
                    {
                        object measuringScaleRealValuePropertyInfo = propertyInfo.GetValue(this.MeasuringRealValue, null);
                        // If the property value is null or of another type, the exception ends the
                        // loop for every remaining scale in this refresh, and it is only logged.
                        MeasuringScaleRealValueNotify measuringScaleRealValue = (MeasuringScaleRealValueNotify)measuringScaleRealValuePropertyInfo;//实例化

                        measuringScaleRealValue.WorkOrderNo = queueWorkBatch.WorkOrderNo;//称重计量秤的工单号赋值
                        measuringScaleRealValue.Batch = queueWorkBatch.CurrentBatch;
                        measuringScaleRealValue.BatchAlarm = queueWorkBatch.BatchAlarm;
                        // The per-bucket set value is cleared here;
                        // ONRefreshMeasuringScaleRealValue fills it from the batch's SetValue.
                        measuringScaleRealValue.SetValue = 0;
                        if (queueWorkBatch.listBucketFormulas != null && queueWorkBatch.listBucketFormulas.Count > 0)
                        {
                                // The totals are cumulative up to this scale, since only buckets
                                // numbered ≤ index are summed. For example, at scale 3 with set
                                // values 0.2, 0.3 and 0.1 for buckets 1–3, SetTotalValue is 600.
                                measuringScaleRealValue.ActualTotalValue = (decimal)queueWorkBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= index).Sum(s => s.ActualValue * 1000);//实际值之和
                                measuringScaleRealValue.SetTotalValue = (decimal)queueWorkBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= index).Sum(s => s.SetValue * 1000);//设定值之和
                        }
                        else
                        {
                            measuringScaleRealValue.ActualTotalValue = 0;
                            measuringScaleRealValue.SetTotalValue = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Trace);
            }
        }

        /// <summary>
        /// 测量报警
        /// </summary>
        /// <param name="AlarmType">报警类型</param>
        /// <param name="BucketNo">报警桶号</param>
        /// <param name="ScaleNo">报警分池秤</param>
        protected override void OnMeasuringAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo)
        {
            // Starting at −1 keeps the range checks false for alarm types that never assign an
            // index.
            int workBatchIndex = -1;
            try
            {
                switch (AlarmType)
                {
                    case AlarmEnum.MeasuringSurplus:
                        // A surplus alarm identifies its station by bucket number, which is also
                        // the scale number here.
                        workBatchIndex = QueueWorkBatchs.Count - BucketNo;//亮哪个称
                        if (workBatchIndex >= 0 && workBatchIndex < QueueWorkBatchs.Count)
                        {
                            WorkBatch queueWorkBatch = QueueWorkBatchs.ElementAt(workBatchIndex);
                            if (queueWorkBatch.listBucketFormulas != null)
                            {
                                FormulaDetailModel error = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                                if (error != null)
                                {
                                    error.AlarmType = AlarmEnum.MeasuringSurplus;
                                }

                                // Every higher-numbered bucket of that batch is marked
                                // NoMeasurement. For example, a surplus on bucket 2 of 5 marks
                                // buckets 3, 4 and 5.
                                queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > BucketNo).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                            }

                            // BatchAlarm is set even when the batch has no formulas or the bucket
                            // is not found.
                            queueWorkBatch.BatchAlarm = true;
                        }
                        break;
                    case AlarmEnum.ScaleWeightChecking:
                        // A weight check at scale 1 has no earlier bucket to blame, so it is
                        // ignored entirely.
                        if (ScaleNo == 1)
                        {
                            break;
                        }
                        workBatchIndex = QueueWorkBatchs.Count - ScaleNo;//亮哪个称
                        FormulaDetailModel doubtfulAbnormalWeightChecking = null;
                        // A weight check at scale N is charged to bucket N − 1, from the previous
                        // station. For example, scale 4 marks bucket 3, and buckets 4 and up
                        // become NoMeasurement.
                        int smallBucket = ScaleNo - 1;
                        if (workBatchIndex >= 0 && workBatchIndex < QueueWorkBatchs.Count)
                        {
                            WorkBatch queueWorkBatch = QueueWorkBatchs.ElementAt(workBatchIndex);

                            if (queueWorkBatch.listBucketFormulas != null)
                            {
                                doubtfulAbnormalWeightChecking = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == smallBucket).FirstOrDefault();
                                // A bucket with no set value is not retagged, and neither are the
                                // buckets after it, but the batch alarm below is still raised.
                                if (doubtfulAbnormalWeightChecking != null && doubtfulAbnormalWeightChecking.SetValue > 0)
                                {
                                    doubtfulAbnormalWeightChecking.AlarmType = AlarmEnum.ScaleWeightChecking;
                                    queueWorkBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo > smallBucket).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                }
                            }
                            queueWorkBatch.BatchAlarm = true;
                        }
                        break;
                    case AlarmEnum.Abnormal:
                        // An abnormal alarm is also charged to bucket ScaleNo − 1. At scale 1 this
                        // looks for bucket 0.
                        int AbnormalsmallBucket = ScaleNo - 1;
                        workBatchIndex = QueueWorkBatchs.Count - ScaleNo;//亮哪个称

                        if (workBatchIndex >= 0 && workBatchIndex < QueueWorkBatchs.Count)
                        {
                            FormulaDetailModel AbnormalWeightChecking = null;
                            WorkBatch queueWorkBatch = QueueWorkBatchs.ElementAt(workBatchIndex);

                            if (queueWorkBatch.listBucketFormulas != null)
                            {
                                //测值为空就不操作
                                if ((AbnormalWeightChecking = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == AbnormalsmallBucket).FirstOrDefault()) != null)
                                {
                                    AbnormalWeightChecking.AlarmType = AlarmEnum.Abnormal;
                                    // Buckets from ScaleNo − 1 upward end as NoMeasurement. The
                                    // record builder treats this the same as Abnormal: IsError 2,
                                    // with the set value as the weight.
                                    queueWorkBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo >= AbnormalsmallBucket).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                }
                            }
                            queueWorkBatch.BatchAlarm = true;
                        }
                        break;
                    default:

                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Trace);
            }
        }
        /// <summary>
        /// 报警
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="BucketNo">桶号</param>
        /// <param name="ScaleNo">分池秤号</param>
        /// <param name="AlarmFlag"></param>
        /// <param name="AlarmNo"></param>
        protected override void OnAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                WorkBatch wBatch = null;
                // This routing decides which number picks the scale display and queued batch. None
                // and OtherAlarm pass no batch to the base.
                switch (AlarmType)
                {
                    case AlarmEnum.None:
                        break;

                    case AlarmEnum.TimeOut:
                    case AlarmEnum.MeasuringSurplus:
                        // Timeout and surplus alarms are identified by bucket number. A bucket
                        // number of 0 or less skips the display and gives the base a null batch.
                        int sureBucketNo = BucketNo;
                        if (sureBucketNo > 0)
                        {
                            wBatch = ShowScaleAlarm(AlarmType, sureBucketNo, AlarmFlag);
                        }
                        break;

                    case AlarmEnum.MotorOverload:
                    case AlarmEnum.ScaleWeightChecking:
                    case AlarmEnum.Abnormal:
                    case AlarmEnum.StableTimeOut:
                        // These alarm types are identified by scale number, which is passed to
                        // ShowScaleAlarm unchecked.
                        wBatch = ShowScaleAlarm(AlarmType, ScaleNo, AlarmFlag);
                        break;

                    case AlarmEnum.OtherAlarm:
                        break;
                }
                // The base always runs, even when wBatch is null. wBatch can also be a WorkBatch
                // with empty fields when no weighing batch matched.
                base.OnAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, wBatch);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Trace);
            }
        }

        /// <summary>
        /// 显示分池秤报警
        /// </summary>
        /// <param name="AlarmType">报警类型</param>
        /// <param name="ScaleNo">分池秤对应的序号 从1开始</param>
        /// <param name="AlarmFlag">报警标志</param>
        private WorkBatch ShowScaleAlarm(AlarmEnum AlarmType, int ScaleNo, bool AlarmFlag)
        {
            // A fresh WorkBatch is returned even on failure; only WorkOrderNo and CurrentBatch are
            // ever filled.
            WorkBatch wBatch = new WorkBatch();

            try
            {
                Type type = MeasuringRealValue.GetType();
                PropertyInfo propertyInfo = type.GetProperties().FirstOrDefault(x => x.Name == string.Format("MeasuringScaleRealValue_NO_{0:00}", ScaleNo));//匹配序号
                if (propertyInfo != null)
                {
                    object measuringScaleRealValuePropertyInfo = propertyInfo.GetValue(this.MeasuringRealValue, null);
                    MeasuringScaleRealValueNotify measuringScaleRealValue = (MeasuringScaleRealValueNotify)measuringScaleRealValuePropertyInfo;
                    // The display flag follows AlarmFlag both ways, so clearing an alarm also
                    // clears the scale's alarm light.
                    measuringScaleRealValue.ScaleAlarm = AlarmFlag;//显示秤报警
                }
                // Only a raised alarm touches the queue; clearing does not remove earlier entries
                // from AlarmType.
                if (AlarmFlag)
                {
                    int workBatchIndex = QueueWorkBatchs.Count - ScaleNo;
                    if (workBatchIndex >= 0 && workBatchIndex < QueueWorkBatchs.Count)
                    {
                        WorkBatch queueWorkBatch = QueueWorkBatchs.ElementAt(workBatchIndex);
                        // Empty batches (isWeighing false) are not tagged, and the caller receives
                        // a blank WorkBatch.
                        if (queueWorkBatch.isWeighing)
                        {
                            wBatch.WorkOrderNo = queueWorkBatch.WorkOrderNo;//工单号
                            wBatch.CurrentBatch = queueWorkBatch.CurrentBatch;//检验批次号
                            if (queueWorkBatch.AlarmType != null)//报警类型
                            {
                                // Each raise appends, so repeated raises of the same type add
                                // duplicates.
                                queueWorkBatch.AlarmType.Add(AlarmType);
                            }
                            else
                            {
                                queueWorkBatch.AlarmType = new List<AlarmEnum>();
                                queueWorkBatch.AlarmType.Add(AlarmType);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Trace);
            }
            return wBatch;
        }

        /// <summary>
        /// 分池秤称重数据上传需要测量 拦截测量标志OFF上传时的数据 20150918 
        /// </summary>
        protected override void ON_VO_MeasuringFlagStateOFF(int LineNO, Dictionary<int, double> dicValues)
        {
            try
            {
                // Interim measuring values use the same key-as-scale-and-bucket rule as the final
                // weighing, but they only update and record. Nothing is dequeued.
                foreach (int bNO in dicValues.Keys)
                {
                    UpdateQueueMeasuringBucketWeighing(bNO, bNO, dicValues[bNO]);
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Trace);
            }
        }
        /// <summary>
        /// 更新队列的称
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="ConduitSerialNo"></param>
        /// <param name="bucketWeighing"></param>
        private void UpdateQueueMeasuringBucketWeighing(int ScaleNo, int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
                int workBatchIndex = QueueWorkBatchs.Count - ScaleNo;
                if (workBatchIndex >= 0 && workBatchIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch queueWorkBatch = QueueWorkBatchs.ElementAt(workBatchIndex);
                    if (queueWorkBatch != null && queueWorkBatch.listBucketFormulas != null)
                    {
                        FormulaDetailModel bucketFormula = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();//找出桶中对应的物料
                        if (bucketFormula != null)
                        {
                            // The value written here is later overwritten by the final weighing
                            // for the same bucket, if that weighing arrives.
                            bucketFormula.ActualValue = (decimal)bucketWeighing;
                            // The display is refreshed only after ActualValue is updated, so the
                            // cumulative actual total includes this reading.
                            RefreshMeasuringScaleRealValue(ScaleNo);//测量称重显示（每个秤都有自己唯一的实体），滚动显示的数据（详细页面的数据）（根据物料编号和桶号实时更新相应的实际值）

                            // Each interim reading is stored as a history record carrying work
                            // order, batch, channel and material. No set value or error flag is
                            // recorded.
                            WeighingRecordModel model = new WeighingRecordModel();
                            model.WorkOrderNo = queueWorkBatch.WorkOrderNo;
                            model.Batch = queueWorkBatch.CurrentBatch;
                            model.ChannelNo = bucketFormula.ConduitNo;
                            model.MaterialNo = bucketFormula.MaterialNo;
                            model.WeighingValue = (decimal)bucketWeighing;
                            AddRealTimeWeighingRecord(model);//记录历史数据
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Trace);
            }
        }

        /// <summary>
        /// 分池秤称重数据上传需要测量 拦截测量标志ON上传时的数据 20150918
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="BucketNo"></param>
        protected override void ON_VO_MeasuringFlagStateON(int LineNO, int BucketNo)
        {
            try
            {
                // The bucket number doubles as the scale number for locating the batch.
                int workBatchIndex = BucketNo;
                workBatchIndex = QueueWorkBatchs.Count - workBatchIndex;
                if (workBatchIndex >= 0 && workBatchIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch queueWorkBatch = QueueWorkBatchs.ElementAt(workBatchIndex);

                    // The work order is pushed for this bucket before the formula check, so it
                    // updates even when the batch has no formulas.
                    UpdateMeasuringBucketWorkOrderNo(queueWorkBatch.WorkOrderNo, BucketNo);

                    if (queueWorkBatch.listBucketFormulas != null)
                    {
                        FormulaDetailModel bucketFormula = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();//找出桶中对应的物料
                        if (bucketFormula != null)
                        {
                            // The batch holds one SetValue, which is overwritten with the set
                            // value of the bucket most recently flagged ON.
                            // ONRefreshMeasuringScaleRealValue shows it multiplied by 1000.
                            queueWorkBatch.SetValue = bucketFormula.SetValue;
                            RefreshMeasuringScaleRealValue(BucketNo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Trace);
            }
        }


        /// <summary>
        /// 测量秤显示
        /// </summary>
        protected override void ONRefreshMeasuringScaleRealValue(int ScaleNo, MeasuringScaleRealValueNotify measuringScaleRealValue)
        {
            try
            {
                // Scales outside 1..Count leave the notify object unchanged.
                int workBatchIndex = QueueWorkBatchs.Count - ScaleNo;//倒着放
                if (workBatchIndex >= 0 && workBatchIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch queueWorkBatch = QueueWorkBatchs.ElementAt(workBatchIndex);
                    measuringScaleRealValue.SetValue = (decimal)queueWorkBatch.SetValue * 1000;
                    measuringScaleRealValue.BatchAlarm = queueWorkBatch.BatchAlarm;
                    // Totals are cumulative over buckets numbered up to this scale, the same rule
                    // as the schedule refresh, scaled by 1000.
                    measuringScaleRealValue.SetTotalValue = (decimal)queueWorkBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= ScaleNo).Sum(s => s.SetValue * 1000);//设定值之和
                    measuringScaleRealValue.ActualTotalValue = (decimal)queueWorkBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= ScaleNo).Sum(s => s.ActualValue * 1000);//实际值之和
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Trace);
            }
        }

        /// <summary>
        /// 下发配方
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        public override void ON_CM_FormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            try
            {
                // Each conduit is written to the scale with its own number; conduit serial 3 goes
                // to scale 3. The base receives the modified model.
                FormulaDetailModel.ScaleNO = FormulaDetailModel.ConduitSerialNo;

                base.ON_CM_FormulaWrite(FormulaDetailModel);
            }
            catch (Exception ex)
            {
                // A failed write is only logged and does not reach the caller.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Trace);
            }
        }
    }
}
