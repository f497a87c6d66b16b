/*
 * Drives a weighing line in which each scale serves two buckets: bucket serial n belongs to scale
 * ceil(n/2). QueueWorkBatchs holds one batch per scale, and the batch for scale s sits at index
 * Count - s, so the tail is scale 1 and the head is the highest-numbered scale. Controller
 * callbacks write bucket weights, set values and alarms into the queued batch's formula lines.
 * When a bucket weighing completes, the head batch is dequeued, turned into a weighing record with
 * a barcode, and saved. An empty placeholder batch is then enqueued at the tail, so every
 * remaining batch moves up one scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Common;
using SystemClass = CustomScale.Business.Common.SystemManage.SystemClass;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using AutoScale.BLL;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.PropertyUI;
using CustomScale.Business;
using CustomScale.Business.CustomModel;
using System.Reflection;
using DataTable = System.Data.DataTable;
using System.Linq.Expressions;
using System.Windows.Threading;
using System.Diagnostics.Eventing.Reader;

namespace CustomScale
{
    /// <summary>
    /// Two-bucket-per-scale variant of SwitchScale. Every method here maps a bucket or scale number
    /// onto a queue index as Count - scaleNo, so the queue length must match the number of scales
    /// for the lookups to land on the right batch.
    /// </summary>
    public class AScaleForTwoBarrels : SwitchScale
    {
        /// <summary>
        /// Points the default style key at CustomTemplate, so this control uses that template's
        /// style rather than one keyed on its own type.
        /// </summary>
        static AScaleForTwoBarrels()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AScaleForTwoBarrels), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }

        /// <summary>
        /// Passes the printers and settings straight to SwitchScale; this class adds no state of
        /// its own.
        /// </summary>
        public AScaleForTwoBarrels(PrintBarcode printBarcode, PrintBarcode printErrorBarcode, SystemClass.SystemSetting systemSetting) : base(printBarcode, printErrorBarcode, systemSetting)
        {
        }

        /// <summary>
        /// Handles the end of a bucket weighing. It writes the final bucket weights into the queue,
        /// completes and records the batch at the head, then rotates a placeholder into the tail.
        /// Any exception from any step is logged and ends the call.
        /// </summary>
        protected override void ON_VO_BucketWeighingValue(int LineNO, Dictionary<int, double> dicValues)
        {
            try
            {
                base.ON_VO_BucketWeighingValue(LineNO, dicValues);
                //更新计量队列信息
                foreach (var i in dicValues.Keys)
                {
                    // Maps bucket serial to scale with real division: buckets 1 and 2 go to scale
                    // 1, 3 and 4 to scale 2, and 5 to scale 3. UpdateQueueBucketWeighing then
                    // finds that scale's batch and stores the weight.
                    UpdateQueueBucketWeighing((int)Math.Ceiling(i / 2.0), i, dicValues[i]);
                }

                // This instance is discarded at once, because the Dequeue below replaces it.
                WorkBatch workBatch = new WorkBatch();

                //取计量完成的批次，一称2桶、两桶同时下料
                workBatch = QueueWorkBatchs.Dequeue();

                // Placeholder batches have isWeighing false. They produce no record and only reach
                // the log message in the else branch.
                if (workBatch.isWeighing && workBatch.listBucketFormulas != null)
                {
                    WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                    workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();

                    workOrderCompletionBarcodeModel.ProductNo = workBatch.ProductNo;
                    workOrderCompletionBarcodeModel.WorkOrderNo = workBatch.WorkOrderNo;
                    workOrderCompletionBarcodeModel.Batch = workBatch.CurrentBatch;
                    workOrderCompletionBarcodeModel.OperatorID = systemSetting.OperatorID;

                    //组装配料细节
                    foreach (FormulaDetailModel formulaDetailModel in workBatch.listBucketFormulas)
                    {
                        // Lines with a set value of zero or below are skipped. They never appear
                        // in the record list, in the weight sum used for WeightCode, or in the
                        // error check.
                        if(formulaDetailModel.SetValue > 0)
                        {
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                            weighingRecordModel.Batch = workBatch.CurrentBatch;
                            weighingRecordModel.MaterialNo = formulaDetailModel.MaterialNo;
                            weighingRecordModel.MaterialName = formulaDetailModel.MaterialName;
                            weighingRecordModel.ChannelNo = formulaDetailModel.ConduitNo;
                            weighingRecordModel.SetValue = formulaDetailModel.SetValue;
                            weighingRecordModel.WeighingValue = formulaDetailModel.ActualValue;

                            // Maps each line's alarm to IsError/PrintError. A value of 0 means
                            // recorded as weighed. A value of 1 covers a surplus or scale-check
                            // alarm and also sets AlarmStation. A value of 2 marks an abnormal or
                            // unmeasured bucket. Enum values not listed here leave both fields at
                            // whatever WeighingRecordModel starts with.
                            switch (formulaDetailModel.AlarmType)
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
                                    // AlarmStation is overwritten by every later alarmed line, so
                                    // it ends up holding the last one in list order. Conduit
                                    // serial 3 gives "(3)" here, while a scale-check alarm on it
                                    // gives "[3]".
                                    workOrderCompletionBarcodeModel.AlarmStation = string.Format("({0})", formulaDetailModel.ConduitSerialNo);
                                    weighingRecordModel.IsError = 1;
                                    weighingRecordModel.PrintError = 1;
                                    break;
                                case AlarmEnum.ScaleWeightChecking:
                                    workOrderCompletionBarcodeModel.AlarmStation = string.Format("[{0}]", formulaDetailModel.ConduitSerialNo);
                                    weighingRecordModel.IsError = 1;
                                    weighingRecordModel.PrintError = 1;
                                    break;
                                case AlarmEnum.Abnormal:
                                case AlarmEnum.NoMeasurement:
                                    // The error mark 2 comes from OnMeasuringAlarm. That method
                                    // marks the alarmed bucket and sets every later bucket to
                                    // NoMeasurement.
                                    weighingRecordModel.IsError = 2;
                                    weighingRecordModel.PrintError = 2;
                                    // An unmeasured or abnormal bucket is recorded at its set
                                    // value instead of its actual value. That substituted value
                                    // also feeds the WeightCode sum below.
                                    weighingRecordModel.WeighingValue = formulaDetailModel.SetValue;
                                    break;
                            }
                            
                            weighingRecordModel.ChannelNo_Sort = formulaDetailModel.ConduitSerialNo;
                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecordModel);


                            // Set and actual values are logged multiplied by 1000; for example,
                            // 0.25 is logged as 250.
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("原料编号：{0},桶号{1}，设定重量{2},计量重量{3},工单号{4},批次号{5}",
                                formulaDetailModel.MaterialNo, formulaDetailModel.ConduitNo, formulaDetailModel.SetValue * 1000,
                                formulaDetailModel.ActualValue * 1000, workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.信息, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                        }
                    }

                    #region 生成条码
                    // With MES present, a composite barcode is assigned first. The server-issued
                    // one then replaces it. If GetBarcode throws, the composite survives and the
                    // error is logged.
                    if (systemSetting.MESExist)
                    {
                        // Fallback barcode: work order, machine ID and batch padded to four
                        // digits. For example, "W100", 5 and batch 12 give "W10050012".
                        workOrderCompletionBarcodeModel.Barcode = workBatch.WorkOrderNo + systemSetting.MachineID.ToString() + workBatch.CurrentBatch.ToString("0000");
                        try
                        {
                            workOrderCompletionBarcodeModel.Barcode = b_WeighingRecord.GetBarcode(systemSetting.BU_Code + systemSetting.MachineID.ToString(), "AWS_" + systemSetting.MachineID.ToString());
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.打印日志);
                        }
                    }
                    else
                    {
                        // Local barcode building runs only when both CreateBarcode and
                        // PrintBarcode are set. Otherwise the composite fallback further down is
                        // used.
                        if (systemSetting.CreateBarcode && systemSetting.PrintBarcode)
                        {
                            try
                            {
                                if (printBarcode != null)
                                {
                                    // With no segment definitions, Barcode is not assigned
                                    // anywhere in this branch.
                                    if (printBarcode.printCodeTypes != null && printBarcode.printCodeTypes.Count > 0)
                                    {
                                        //1、获取基础数据
                                        foreach (var printCode in printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag).OrderBy(order => order.Order))
                                        {
                                            // Segment Text values are written onto the shared
                                            // printBarcode definitions and persist between calls.
                                            // Segment types not handled here, such as
                                            // SerialNumber, keep whatever Text they already had
                                            // until step 3 overwrites them.
                                            switch (printCode.Type)
                                            {
                                                case "FactoryCode":
                                                    if (printCode.ValidFlag)
                                                    {
                                                        printCode.Text = systemSetting.BU_Code;
                                                    }
                                                    break;
                                                case "MachineCode":
                                                    if (printCode.ValidFlag)
                                                    {
                                                        // Truncates the machine ID to the segment length or
                                                        // left-pads it with zeros. Machine 7 with length 3
                                                        // gives "007", and 12345 with length 3 gives "123".
                                                        printCode.Text = systemSetting.MachineID.ToString().Length > printCode.Length ? systemSetting.MachineID.ToString().Substring(0, printCode.Length) : systemSetting.MachineID.ToString().PadLeft(printCode.Length, '0');
                                                    }
                                                    break;
                                                case "FormulaCode":
                                                    if (printCode.ValidFlag)
                                                    {
                                                        // A null formula number becomes a string of zeros of
                                                        // the segment length. Otherwise the value is
                                                        // zero-padded or truncated to that length; for
                                                        // example, "F12" with length 5 gives "00F12".
                                                        printCode.Text = workBatch.FormulaNo == null ? "0".PadLeft(printCode.Length, '0') : workBatch.FormulaNo.ToString().Length <= printCode.Length ? workBatch.FormulaNo.ToString().PadLeft(printCode.Length, '0') : workBatch.FormulaNo.ToString().Substring(0, printCode.Length);
                                                    }
                                                    break;
                                                case "ProductCode":
                                                    if (printCode.ValidFlag)
                                                    {
                                                        // Same pad-or-truncate rule as FormulaCode, applied
                                                        // to the product number.
                                                        printCode.Text = workBatch.ProductNo == null ? "0".PadLeft(printCode.Length, '0') : workBatch.ProductNo.ToString().Length <= printCode.Length ? workBatch.ProductNo.ToString().PadLeft(printCode.Length, '0') : workBatch.ProductNo.ToString().Substring(0, printCode.Length);
                                                    }
                                                    break;
                                                case "OperatorCode":
                                                    if (printCode.ValidFlag)
                                                    {
                                                        // The operator ID is truncated but never padded, so
                                                        // a short ID makes this segment shorter than Length.
                                                        // A null ID becomes empty.
                                                        printCode.Text = systemSetting.OperatorID == null ? "" : systemSetting.OperatorID.Length <= printCode.Length ? systemSetting.OperatorID : systemSetting.OperatorID.Substring(0, printCode.Length);
                                                    }
                                                    break;
                                                case "WeightCode":
                                                    if (printCode.ValidFlag)
                                                    {
                                                        // Sums the recorded weights, scales them by 10000
                                                        // and rounds up. A sum of 1.23456 gives 12345.6,
                                                        // then 12346; with length 4 the text is "1234",
                                                        // keeping the leading digits.
                                                        int weight = (int)Math.Ceiling(workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(av => av.WeighingValue) * 10000);
                                                        printCode.Text = weight.ToString().Length <= printCode.Length ? weight.ToString().PadLeft(printCode.Length, '0') : weight.ToString().Substring(0, printCode.Length);
                                                    }
                                                    break;
                                            }
                                        }

                                        //2、拼接条码号
                                        string BarcodeNo = string.Join("",
                                            printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag && ww.BarcodeFlag).OrderBy(order => order.Order).Select(bt => bt.Text));

                                        //3、获取时间、及流水号（获取生产日期）
                                        string format = "12";
                                        var print_timeFormat = printBarcode.printCodeTypes.Where(ww => ww.Type == "TimeCode").FirstOrDefault();
                                        if (print_timeFormat != null)
                                        {
                                            format = print_timeFormat.Format;
                                        }
                                        // GetPrintBarcode is queried with the time format and the
                                        // key. Its first row supplies headTime and serialnumber.
                                        // Tables[0] is read without a check, so a dataset without
                                        // tables throws into the catch below.
                                        DataSet ds = b_WeighingRecord.GetPrintBarcode(format, BarcodeNo);
                                        var print_serialNumber = printBarcode.printCodeTypes.Where(ww => ww.Type == "SerialNumber").FirstOrDefault();
                                        // When no row comes back, the TimeCode and SerialNumber
                                        // segments keep their previous Text.
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            if (print_timeFormat != null)
                                            {
                                                print_timeFormat.Text = ds.Tables[0].Rows[0]["headTime"].ToString();
                                            }
                                            if (print_serialNumber != null)
                                            {
                                                // The serial number is left-padded to the segment
                                                // length but not truncated, so a longer serial
                                                // lengthens the barcode.
                                                print_serialNumber.Text = ds.Tables[0].Rows[0]["serialnumber"].ToString().PadLeft(print_serialNumber.Length, '0');
                                            }
                                        }

                                        //组装条码号
                                        workOrderCompletionBarcodeModel.Barcode = string.Join("", 
                                            printBarcode.printCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode => barcode.Text));

                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
                                // Any failure while building the barcode falls back to the
                                // composite work-order barcode.
                                workOrderCompletionBarcodeModel.Barcode = workBatch.WorkOrderNo + systemSetting.MachineID.ToString() + workBatch.CurrentBatch.ToString("0000");
                            }
                        }
                        else
                        {
                            workOrderCompletionBarcodeModel.Barcode = workBatch.WorkOrderNo + systemSetting.MachineID.ToString() + workBatch.CurrentBatch.ToString("0000");
                        }
                    }
                    #endregion

                    // Publishes the barcode whichever branch produced it, including a null one
                    // when no segments were defined.
                    BarcodeNotify.Barcode = workOrderCompletionBarcodeModel.Barcode;

                    // A barcode is registered as an error barcode when any recorded line has
                    // IsError 1 or 2.
                    if(workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(alarm => alarm.IsError > 0).Count() > 0)
                    {
                        BarcodeNotify.AddErrorBarcode(workOrderCompletionBarcodeModel.Barcode);
                    }                    

                    #region 保存称量纪录       
                    arrLog = new ArrayList();
                    arrLog.Add("保存称量纪录");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.信息, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));

                    // The record is saved only after the barcode is final, so the saved model
                    // carries the same barcode that was published.
                    AddWeighingRecord(workOrderCompletionBarcodeModel, workBatch);
                    #endregion
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("当前桶不是批次计量桶");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.信息, TypeHelper.GetIns().GetDescription(LogTypeEnum.DataUpload));
                }

                #region 计量队列的处理
                // The tail is scale 1's batch, read before the placeholder is added, so the log
                // shows what scale 1 held when this weighing finished.
                var last = QueueWorkBatchs.LastOrDefault();

                arrLog = new ArrayList();
                arrLog.Add("======================================================");
                arrLog.Add(string.Format("第一称位当前工单号{0},当前批次号{1}", last != null ? last.WorkOrderNo : "", last != null ? last.CurrentBatch : 0));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.信息, TypeHelper.GetIns().GetDescription(LogTypeEnum.NextMeasurementFlag));

                //重新添加空的假批次到队尾,设定为不需要计量完成的无效批次
                var workBatchNull = new WorkBatch();
                workBatchNull.isWeighing = false;
                QueueWorkBatchs.Enqueue(workBatchNull);

                //刷新允许计量桶的标志
                ON_VO_JudgeNextMeasuringFlag(workBatchNull);
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }

        }

        /// <summary>
        /// //更新计量队列信息
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="ConduitSerialNo"></param>
        /// <param name="bucketWeighing"></param>
        private void UpdateQueueBucketWeighing(int ScaleNo, int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
                // The index rule is Count - ScaleNo; with Count 4 and scale 3 the index is 1.
                // Scales outside 1..Count and buckets missing from the batch are ignored. A weight
                // that cannot convert to decimal, such as NaN, throws and is logged.
                int ElementAtIndex = QueueWorkBatchs.Count - ScaleNo;
                if (ElementAtIndex >= 0 && ElementAtIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(ElementAtIndex);
                    if (workBatch != null && workBatch.listBucketFormulas != null)
                    {
                        //更新指定的桶配方表的实际重量值
                        FormulaDetailModel formulaDetailModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                        if (formulaDetailModel != null)
                        {
                            formulaDetailModel.ActualValue = (decimal)bucketWeighing;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }
        }

        /// <summary>
        /// 刷新计量队列中符合进入计量的桶，总是按照计量秤从小号到大号依次刷新
        /// </summary>
        /// <param name="queueWorkBatch">计量完成的批次</param>
        protected override void ON_VO_JudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            // Adds nothing to the base behaviour. It is kept as an override so the two-bucket
            // class can change the refresh order.
            base.ON_VO_JudgeNextMeasuringFlag(queueWorkBatch);
        }

        /// <summary>
        /// 刷新计量秤当前计量中的工单批次信息
        /// </summary>
        protected override void ON_VO_RefreshWorkOrderBatchSchedule()
        {
            try
            {
                // Pushes every queued batch's work order, batch, alarm state and totals to the
                // display object for its scale. It finds that object by reflection through a
                // property name built from the scale number.
                Type type = MeasuringRealValue.GetType();
                int max = QueueWorkBatchs.Count;
                for (int i = 0; i < QueueWorkBatchs.Count; i++)
                {
                    PropertyInfo property = null;

                    var workbatch = QueueWorkBatchs.ElementAt(i);//获取队列里当前计量秤位置的工单数据
                    // Queue index i maps to scale Count - i. With Count 3, index 0 updates
                    // "MeasuringScaleRealValue_NO_03". Scales with no matching property are
                    // skipped.
                    var an = max - i;
                    property = type.GetProperties().FirstOrDefault(x => x.Name == $"MeasuringScaleRealValue_NO_{an:00}");
                    if (property != null)
                    {
                        object obj1 = property.GetValue(MeasuringRealValue, null);
                        // A property of another type makes this cast throw. The catch then stops
                        // the loop, so later scales are not refreshed.
                        MeasuringScaleRealValueNotify measuringScaleRealValueNotify = (MeasuringScaleRealValueNotify)obj1;
                        measuringScaleRealValueNotify.WorkOrderNo = workbatch.WorkOrderNo;
                        measuringScaleRealValueNotify.Batch = workbatch.CurrentBatch;
                        measuringScaleRealValueNotify.BatchAlarm = workbatch.BatchAlarm;
                        // The per-bucket set value is cleared here. ON_VO_MeasuringFlagStateON
                        // sets it again when a bucket starts measuring.
                        measuringScaleRealValueNotify.SetValue = 0;

                        if (workbatch.listBucketFormulas != null && workbatch.listBucketFormulas.Count > 0)
                        {
                            // Totals cover buckets 1..2×scale, for example buckets 1 to 4 on scale
                            // 2. A batch reaches scale n only after passing scales 1..n-1, so this
                            // sum is what the batch should hold at that point. Values are scaled
                            // by 1000.
                            measuringScaleRealValueNotify.ActualTotalValue = (decimal)workbatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= an * 2)
                                                                                                                .                              Sum(s => s.ActualValue * 1000);
                            measuringScaleRealValueNotify.SetTotalValue = (decimal)workbatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= an * 2)
                                                                                          .                        Sum(s => s.SetValue * 1000);
                        }
                        else
                        {
                            // Placeholder batches have no formula lines, so their scale shows zero
                            // totals.
                            measuringScaleRealValueNotify.ActualTotalValue = 0;
                            measuringScaleRealValueNotify.SetTotalValue = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }
        }


        /// <summary>
        /// VO通知计量秤报警
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="BucketNo"></param>
        /// <param name="ScaleNo"></param>
        protected override void OnMeasuringAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo)
        {
            try
            {
                // Marks formula lines of the batch on the alarmed scale so the completion record
                // reports them. It also sets BatchAlarm, which the display reads. Alarm types not
                // listed in the switch change nothing.
                int ElementAtIndex = -1;
                switch (AlarmType)
                {
                    case AlarmEnum.MeasuringSurplus://计量余量过大报警，更新当前的计量队列中缺少的桶（没有生成计量批次的桶）--报错后当前桶后面的桶是不可见的，置为报警状态，并设置为无计量状态的桶
                        // A surplus alarm arrives by bucket, so the scale comes from
                        // ceil(bucket/2). The alarmed bucket gets MeasuringSurplus, and every
                        // higher bucket becomes NoMeasurement. Those higher buckets are later
                        // recorded at their set value with IsError 2.
                        int scaleNo = (int)Math.Ceiling((decimal)BucketNo / 2);
                        ElementAtIndex = QueueWorkBatchs.Count - scaleNo;
                        if (ElementAtIndex >= 0 && ElementAtIndex < QueueWorkBatchs.Count)
                        {
                            WorkBatch workBatch = QueueWorkBatchs.ElementAt(ElementAtIndex);
                            if (workBatch.listBucketFormulas != null)
                            {
                                //当前桶计量报警
                                var formulaDetailModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                                if (formulaDetailModel != null)
                                {
                                    formulaDetailModel.AlarmType = AlarmEnum.MeasuringSurplus;
                                }
                                //后面的桶设置为没有计量的桶
                                workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > BucketNo).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                            }
                            // BatchAlarm is set even when the batch has no formula lines.
                            workBatch.BatchAlarm = true;
                        }
                        break;
                    case AlarmEnum.ScaleWeightChecking://计量秤误差报警
                        // A scale-check alarm on scale 1 changes nothing.
                        if (ScaleNo == 1)//判断是否放置货物报警，不需要,没有报警。
                        {

                        }
                        else
                        {
                            // The checked buckets are those of the previous scale, while the batch
                            // is looked up at ScaleNo itself. For ScaleNo 3 that means buckets 3
                            // and 4, read in the batch at index Count - 3.
                            int smallBucket = (ScaleNo - 1) * 2 - 1, maxBucket = (ScaleNo - 1) * 2;
                            //计量秤报警
                            ElementAtIndex = QueueWorkBatchs.Count - ScaleNo;
                            if (ElementAtIndex >= 0 && ElementAtIndex < QueueWorkBatchs.Count)
                            {
                                WorkBatch workBatch = QueueWorkBatchs.ElementAt(ElementAtIndex);
                                if (workBatch.listBucketFormulas != null)
                                {
                                    //桶1报警,桶2请求计量
                                    var formulaDetailModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == maxBucket).FirstOrDefault();
                                    // The even bucket is blamed first if it has a positive set
                                    // value. Otherwise the odd bucket is blamed if its set value
                                    // is positive. Only the blamed bucket's higher-numbered
                                    // buckets become NoMeasurement.
                                    if (formulaDetailModel != null && formulaDetailModel.SetValue > 0)
                                    {
                                        formulaDetailModel.AlarmType = AlarmEnum.ScaleWeightChecking;
                                        //当前桶后面的桶都不能计量
                                        workBatch.listBucketFormulas.Where(c =>c.ConduitSerialNo > maxBucket).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                    }
                                    //桶1请求计量，桶2报警
                                    else
                                    {
                                        var formulaDetailModel1 = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == smallBucket).FirstOrDefault();
                                        if (formulaDetailModel1 != null && formulaDetailModel1.SetValue > 0)
                                        {
                                            formulaDetailModel1.AlarmType = AlarmEnum.ScaleWeightChecking;
                                            //当前桶后面的桶都不能计量
                                            workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > smallBucket).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                        }

                                    }
                                }
                                workBatch.BatchAlarm = true;
                            }
                        }
                        break;
                    case AlarmEnum.Abnormal://计量秤异常
                        // Abnormal uses the alarmed scale's own buckets; for example, ScaleNo 2
                        // gives buckets 3 and 4.
                        int AbnormalsmallBucket = ScaleNo * 2 - 1, AbnormalmaxBucket = ScaleNo * 2;
                        ElementAtIndex = QueueWorkBatchs.Count - ScaleNo;
                        if (ElementAtIndex >= 0 && ElementAtIndex < QueueWorkBatchs.Count)
                        {
                            WorkBatch workBatch = QueueWorkBatchs.ElementAt(ElementAtIndex);
                            if (workBatch.listBucketFormulas != null)
                            {
                                var formulaDetailModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == AbnormalmaxBucket).FirstOrDefault();
                                var formulaDetailModel2 = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == AbnormalsmallBucket).FirstOrDefault();
                                if (formulaDetailModel != null)
                                {
                                    formulaDetailModel.AlarmType = AlarmEnum.Abnormal;
                                    //当前桶后面的桶都不能计量
                                    workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= AbnormalmaxBucket).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                }
                                if(formulaDetailModel2 != null)
                                {
                                    formulaDetailModel2.AlarmType = AlarmEnum.Abnormal;
                                }
                            }
                            workBatch.BatchAlarm = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }
        }


        /// <summary>
        /// 报警状态改变
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="BucketNo"></param>
        /// <param name="AlarmFlag"></param>
        protected override void OnAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag,string AlarmNo,object obj)
        {
            try
            {
                // Shows or clears a scale alarm, then forwards to SwitchScale together with a copy
                // of the affected batch. That copy is null for None, OtherAlarm and unlisted
                // types.
                WorkBatch workBatch = null;
                switch (AlarmType)
                {
                    case AlarmEnum.None:

                        break;
                    case AlarmEnum.TimeOut:
                    case AlarmEnum.MeasuringSurplus:
                        // TimeOut and surplus alarms arrive by bucket, so the scale is
                        // ceil(bucket/2). Bucket 0 or below gives scale 0 or less and is skipped.
                        int scaleNo = (int)Math.Ceiling((decimal)BucketNo / 2);
                        if (scaleNo > 0)
                        {
                            workBatch = ShowScaleAlarm(AlarmType, scaleNo, AlarmFlag);
                        }
                        break;
                    case AlarmEnum.ScaleWeightChecking://计量秤误差报警
                    case AlarmEnum.MotorOverload:
                    case AlarmEnum.Abnormal:
                    case AlarmEnum.StableTimeOut:
                        // These alarms already carry a scale number and use it directly.
                        workBatch = ShowScaleAlarm(AlarmType, ScaleNo, AlarmFlag);
                        break;
                    case AlarmEnum.OtherAlarm:
                        break;
                }
                base.OnAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, workBatch);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }
        }


        /// <summary>
        /// 计量秤报警
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="ScaleNo"></param>
        /// <param name="AlarmFlag"></param>
        /// <returns></returns>
        private WorkBatch ShowScaleAlarm(AlarmEnum AlarmType, int ScaleNo, bool AlarmFlag)
        {
            // Always returns a non-null WorkBatch. It holds the work order and batch number only
            // when the alarm is raised on a scale whose queued batch is weighing; otherwise it is
            // an empty instance.
            WorkBatch workBatch = new WorkBatch();
            try
            {
                Type type = MeasuringRealValue.GetType();
                PropertyInfo property = type.GetProperties().FirstOrDefault(x => x.Name == $"MeasuringScaleRealValue_NO_{ScaleNo:00}");
                if (property != null)
                {
                    object obj1 = property.GetValue(MeasuringRealValue, null);
                    MeasuringScaleRealValueNotify measuringScaleRealValueNotify = (MeasuringScaleRealValueNotify)obj1;
                    // The scale's display flag follows AlarmFlag in both directions, both raising
                    // and clearing.
                    measuringScaleRealValueNotify.ScaleAlarm = AlarmFlag;//设置计量秤报警
                }

                // Only a raised alarm is appended to the queued batch's AlarmType list. Clearing
                // removes nothing, and repeated raises add duplicates.
                if (AlarmFlag)
                {
                    //获取当前计量秤正在计量的批次
                    int ElementAtIndex = QueueWorkBatchs.Count - ScaleNo;
                    if (ElementAtIndex >= 0 && ElementAtIndex < QueueWorkBatchs.Count)
                    {
                        WorkBatch workBatch_queue = QueueWorkBatchs.ElementAt(ElementAtIndex);
                        if (workBatch_queue.isWeighing)
                        {
                            //拷贝副本
                            workBatch.WorkOrderNo = workBatch_queue.WorkOrderNo;
                            workBatch.CurrentBatch = workBatch_queue.CurrentBatch;
                            // AlarmType starts as null, so the list is created on the first alarm.
                            if (workBatch_queue.AlarmType != null)//初始化为null

                            {
                                workBatch_queue.AlarmType.Add(AlarmType);//报警类型记录
                            }
                            else
                            {
                                workBatch_queue.AlarmType = new List<AlarmEnum>();
                                workBatch_queue.AlarmType.Add(AlarmType);//报警类型记录
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }
            return workBatch;
        }

        /// <summary>
        /// VO通知计量秤停止计量的清单，清单为空时，表示正常结束，反之是预置的小秤系统连接不通后PLC置的默认值
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="dicValues"></param>
        protected override void ON_VO_MeasuringFlagStateOFF(int LineNO, Dictionary<int, double> dicValues)
        {
            try
            {
                // Each bucket that stopped measuring has its weight written into its scale's
                // batch. An empty dictionary does nothing.
                foreach (var i in dicValues.Keys)
                {
                    UpdateQueueMeasuringBucketWeighing((int)Math.Ceiling(i / 2.0), i, dicValues[i]);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }
        }


        /// <summary>
        /// //更新计量队列信息
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="ConduitSerialNo"></param>
        /// <param name="bucketWeighing"></param>
        private void UpdateQueueMeasuringBucketWeighing(int ScaleNo, int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
                // Uses the same Count - ScaleNo lookup as the other bucket updates. Out-of-range
                // scales and unknown buckets are skipped without logging.
                int ElementAtIndex = QueueWorkBatchs.Count - ScaleNo;
                if (ElementAtIndex >= 0 && ElementAtIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(ElementAtIndex);
                    if (workBatch != null && workBatch.listBucketFormulas != null)
                    {
                        FormulaDetailModel formulaDetailModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                        if (formulaDetailModel != null)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("工单号{0},批次号{1},桶号{2},原料号{3},设定重量{4},计量重量{5}", workBatch.WorkOrderNo, workBatch.CurrentBatch,
                                ConduitSerialNo, formulaDetailModel.MaterialNo, formulaDetailModel.SetValue, bucketWeighing));
                            // Unlike the completion log, this message writes the set value and
                            // weight unscaled.
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.信息, TypeHelper.GetIns().GetDescription(LogTypeEnum.FlagOfMeasurement));

                            // The actual value is stored before the refresh, so the display totals
                            // include this bucket.
                            formulaDetailModel.ActualValue = (decimal)bucketWeighing;
                            //刷新当前计量秤的重量（发送一批计量完成后，其他计量秤状态变为无计量，重量需要置为0）
                            RefreshMeasuringScaleRealValue(ScaleNo);

                            //保存计量记录
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                            weighingRecordModel.WorkOrderNo = workBatch.WorkOrderNo;
                            weighingRecordModel.Batch = workBatch.CurrentBatch;
                            weighingRecordModel.ChannelNo = formulaDetailModel.ConduitNo;
                            weighingRecordModel.MaterialNo = formulaDetailModel.MaterialNo;
                            weighingRecordModel.WeighingValue = (decimal)bucketWeighing;
                            // Each stop also writes a real-time record carrying only order, batch,
                            // channel, material and weight. This is separate from the completion
                            // record built when the batch leaves the last scale.
                            AddRealTimeWeighingRecord(weighingRecordModel);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }
        }

        /// <summary>
        ///  VO通知计量秤开始计量的清单，清单代表计量秤计量的桶号，达到计量定值的桶。
        /// </summary>
        /// <param name="LineNO">计量秤号</param>
        /// <param name="BucketNo">桶号</param>
        protected override void ON_VO_MeasuringFlagStateON(int LineNO, int BucketNo)
        {
            try
            {
                // The scale comes from the bucket: bucket 4 gives scale 2 at queue index Count -
                // 2.
                int scaleNo = (int)Math.Ceiling((decimal)BucketNo / 2);
                int ElementAtIndex = QueueWorkBatchs.Count - scaleNo;

                if (ElementAtIndex >= 0 && ElementAtIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(ElementAtIndex);
                    //主动更新主界面上工单信息
                    UpdateMeasuringBucketWorkOrderNo(workBatch.WorkOrderNo, BucketNo);
                    if (workBatch.listBucketFormulas != null)
                    {
                        //更新指定的桶配方表的设定重量
                        FormulaDetailModel formulaDetailModel = workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                        if (formulaDetailModel != null)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("工单号{0},批次号{1},桶号{2},原料号{3},设定重量{4}", 
                                workBatch.WorkOrderNo, workBatch.CurrentBatch, BucketNo, formulaDetailModel.MaterialNo, formulaDetailModel.SetValue));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.信息, TypeHelper.GetIns().GetDescription(LogTypeEnum.FlagOfMeasurement));

                            // Stores the bucket's set value on the batch.
                            // ONRefreshMeasuringScaleRealValue later shows it as the scale's
                            // current target, multiplied by 1000.
                            workBatch.SetValue = formulaDetailModel.SetValue;
                            //刷新当前计量秤的重量
                            RefreshMeasuringScaleRealValue(scaleNo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }
        }


        /// <summary>
        /// 计量秤的重量由设定总重量改为实际值
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="measuringScaleRealValue"></param>
        protected override void ONRefreshMeasuringScaleRealValue(int ScaleNo, MeasuringScaleRealValueNotify measuringScaleRealValue)
        {
            try
            {
                // Fills the display values for one scale from its queued batch. SetValue and
                // BatchAlarm are written first. If the batch has no formula lines, the totals
                // throw, the error is logged, and those first two values stay in place.
                int ElementAtIndex = QueueWorkBatchs.Count - ScaleNo;
                if (ElementAtIndex >= 0 && ElementAtIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(ElementAtIndex);
                    measuringScaleRealValue.SetValue = (decimal)(workBatch.SetValue * 1000);
                    measuringScaleRealValue.BatchAlarm = workBatch.BatchAlarm;
                    // Cumulative over buckets 1..2×ScaleNo, scaled by 1000. For scale 2 with set
                    // values 0.1, 0.2, 0.3 and 0.4, the total is 1000.
                    measuringScaleRealValue.SetTotalValue = (decimal)workBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= 2 * ScaleNo)
                                                                                                  .                              Sum(s => s.SetValue * 1000);
                    measuringScaleRealValue.ActualTotalValue = (decimal)workBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= 2 * ScaleNo)
                                                                                                    .                              Sum(s => s.ActualValue * 1000);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }
        }


        /// <summary>
        /// 配方下载
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        public override void ON_CM_FormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            try
            {
                //计算所属的称台号
                FormulaDetailModel.ScaleNO = (int)Math.Ceiling((decimal)FormulaDetailModel.ConduitSerialNo / 2);
                base.ON_CM_FormulaWrite(FormulaDetailModel);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误);
            }
        }

    }
}
