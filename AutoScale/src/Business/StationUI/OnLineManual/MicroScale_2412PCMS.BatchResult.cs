/*
 * Turns a finished controller read into live channel weights, completes the barrel leaving the
 * scale, and schedules the one that follows. Control passes from the point switch to the queue
 * head. From there it goes through one of the record-building paths (no alarm, Hold, preemptive
 * response, flow-station error) to printing and saving, or into a deferred path that waits for
 * manual-scale results held in listMSWorkOrderCompletionBarcodeModels. qScaleSchedulingModels,
 * isOutsideWeighing, listWorkCommandModels, meteringControl, ScaleModel and the shared
 * SystemClass.RealTimeValue_2412MS values all persist between passes, so each decision depends on
 * the previous pass. The fixed order of dequeue, enqueue a fresh slot, then flag that slot keeps
 * the queue length steady and lets scheduling reshape the barrel it just queued.
 */
using System;
using SystemClass = AutoScale.Business.Common.SystemClass;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using AutoScale.BarcodePrint;
using AutoScale.BLL.Forms;
using AutoScale.Business.Common;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using Log = global::Common.Log;
using LogType = global::Common.Log.LogType;
using UserAuthority;
using Melvirix.MicroScale;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScale_2412.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412PCMS : UserControl
    {
        /// <summary>
        /// Handles one completed read of the controller's weight points and the barrel that leaves
        /// the scale on that cycle. It first updates the live channel weights. It then dequeues the
        /// barrel at the head of the scheduling queue and, if that barrel carried a recipe, builds
        /// its barcode record, prints it and saves it. Finally it enqueues the next slot and
        /// decides what the next barrel will be. Any exception ends up in the outer catch. That
        /// includes an empty queue at the Dequeue call, and in that case no new slot is queued and
        /// UploadDeviceRun is not reached on this cycle.
        /// </summary>
        private void FpUpLoad_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The inner try blocks around the barcode and record work catch their own failures and
            // log them to the work log. An exception that reaches this level therefore comes from
            // the point conversion, the queue handling, the UI refresh or the scheduling code.
            try
            {
                // Set on every pass. Nothing in this handler sets it back to false.
                isWeighingData = true;
                // Each pass starts a new list that collects the queue, barrel and scheduling lines
                // for the work log written near the end. Several branches below call Clear on it
                // before writing a device-log line. In those paths the queue and channel lines
                // gathered so far are gone before the final work-log write.
                arrLog = new ArrayList();
                // Only the points present in this read are handled. A point missing from the
                // dictionary leaves its channel untouched for this pass, and keys not listed in
                // the switch are skipped without error.
                foreach (string key in pointValue.Keys)
                {
                    // Reset for every key, so a value converted for one point never carries into
                    // the next case.
                    decimal value = 0;
                    // Point addresses step by 2 from DD02300, and the address for channel n is
                    // 2300 + 2·(n−1), read through ScaleIndex[(n−1)/2]. For example, DD02316 is
                    // channel 9, reads ScaleIndex[4] and needs at least five entries before it is
                    // processed.
                    switch (key)
                    {
                        case "DD02300":
                            if (ScaleIndex.Count() > 0)
                            {
                                // Each pair of controller points shares one ScaleIndex entry, so
                                // point pairs 1–2, 3–4 and so on are processed only when the list
                                // is long enough. A raw reading converts to tenths of a unit. For
                                // example, a converted value of 1234 becomes 123.4. Points with no
                                // matching ScaleIndex entry are ignored silently.
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                // Passing the int through its string gives the same number as a
                                // decimal, and decimal division keeps the tenths exact. A negative
                                // converted value gives a negative weight: −5 becomes −0.5.
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                // The channel number and the "NO.xx" label name the same channel.
                                // If the point mapping is changed, both must change together.
                                GetWeighingValue(1, ScaleIndex[0], "NO.01", value);
                            }
                            break;
                        // The second point of the first pair uses the same ScaleIndex entry and
                        // the same Count guard as channel 1.
                        case "DD02302":
                            if (ScaleIndex.Count() > 0)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(2, ScaleIndex[0], "NO.02", value);
                            }
                            break;
                        // Channel 3 starts the second pair, so the guard moves to Count() > 1 and
                        // the entry to ScaleIndex[1].
                        case "DD02304":
                            if (ScaleIndex.Count() > 1)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(3, ScaleIndex[1], "NO.03", value);
                            }
                            break;
                        case "DD02306":
                            if (ScaleIndex.Count() > 1)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(4, ScaleIndex[1], "NO.04", value);
                            }
                            break;
                        case "DD02308":
                            if (ScaleIndex.Count() > 2)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(5, ScaleIndex[2], "NO.05", value);
                            }
                            break;
                        case "DD02310":
                            if (ScaleIndex.Count() > 2)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(6, ScaleIndex[2], "NO.06", value);
                            }
                            break;
                        case "DD02312":
                            if (ScaleIndex.Count() > 3)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(7, ScaleIndex[3], "NO.07", value);
                            }
                            break;
                        case "DD02314":
                            if (ScaleIndex.Count() > 3)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(8, ScaleIndex[3], "NO.08", value);
                            }
                            break;
                        case "DD02316":
                            if (ScaleIndex.Count() > 4)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(9, ScaleIndex[4], "NO.09", value);
                            }
                            break;
                        case "DD02318":
                            if (ScaleIndex.Count() > 4)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(10, ScaleIndex[4], "NO.10", value);
                            }
                            break;
                        // Channels 11 and 12 both read ScaleIndex[5]. If the list has exactly five
                        // entries, both points are skipped while channels 1 to 10 still update.
                        case "DD02320":
                            if (ScaleIndex.Count() > 5)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(11, ScaleIndex[5], "NO.11", value);
                            }
                            break;
                        case "DD02322":
                            if (ScaleIndex.Count() > 5)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(12, ScaleIndex[5], "NO.12", value);
                            }
                            break;
                        case "DD02324":
                            if (ScaleIndex.Count() > 6)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(13, ScaleIndex[6], "NO.13", value);
                            }
                            break;
                        case "DD02326":
                            if (ScaleIndex.Count() > 6)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(14, ScaleIndex[6], "NO.14", value);
                            }
                            break;
                        case "DD02328":
                            if (ScaleIndex.Count() > 7)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(15, ScaleIndex[7], "NO.15", value);
                            }
                            break;
                        case "DD02330":
                            if (ScaleIndex.Count() > 7)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(16, ScaleIndex[7], "NO.16", value);
                            }
                            break;
                        case "DD02332":
                            if (ScaleIndex.Count() > 8)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(17, ScaleIndex[8], "NO.17", value);
                            }
                            break;
                        case "DD02334":
                            if (ScaleIndex.Count() > 8)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(18, ScaleIndex[8], "NO.18", value);
                            }
                            break;
                        case "DD02336":
                            if (ScaleIndex.Count() > 9)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(19, ScaleIndex[9], "NO.19", value);
                            }
                            break;
                        case "DD02338":
                            if (ScaleIndex.Count() > 9)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(20, ScaleIndex[9], "NO.20", value);
                            }
                            break;
                        case "DD02340":
                            if (ScaleIndex.Count() > 10)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(21, ScaleIndex[10], "NO.21", value);
                            }
                            break;
                        case "DD02342":
                            if (ScaleIndex.Count() > 10)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(22, ScaleIndex[10], "NO.22", value);
                            }
                            break;
                        case "DD02344":
                            if (ScaleIndex.Count() > 11)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(23, ScaleIndex[11], "NO.23", value);
                            }
                            break;
                        // Channel 24 is the last mapped point and needs twelve ScaleIndex entries.
                        // Any point beyond DD02346 in the read is ignored.
                        case "DD02346":
                            if (ScaleIndex.Count() > 11)
                            {
                                int WeighingValue = global::Common.Function.GetIns().Convert16To10(pointValue[key]);
                                value = decimal.Parse(WeighingValue.ToString()) / 10;
                                GetWeighingValue(24, ScaleIndex[11], "NO.24", value);
                            }
                            break;
                    }
                }

                #region 称量完成出桶
               
                // Logs the queue length before this pass removes a slot, so the logged count
                // includes the barrel about to leave.
                arrLog.Add(StationName +"队列总数：" +  qScaleSchedulingModels.Count);
                arrLog.Add(StationName + "*************************** ");
                // The queue must not be empty here, or Dequeue throws and the rest of the cycle is
                // skipped. Each normal pass removes exactly one slot here and adds exactly one
                // slot further down, so the queue length stays the same from one barrel to the
                // next.
                ScaleSchedulingNotify scaleStart = qScaleSchedulingModels.Dequeue();
                // A slot with isWeighing false, such as the placeholder queued at the end of every
                // pass, skips all record, print and save work. For such a slot only the UI refresh
                // and the scheduling below run.
                if (scaleStart.isWeighing)
                {
                    // When a work order is present, the print and save steps below normally clear
                    // these lines before the work log is written. They survive only if an
                    // exception is thrown before the first Clear.
                    arrLog.Add("WorkCommandID     " + scaleStart.WorkOrderNo);
                    arrLog.Add("Batch     " + scaleStart.CurrentBatch);
                    if (scaleStart.listFormulaModels != null)
                    {
                        foreach (FormulaModel f in scaleStart.listFormulaModels)
                        {
                            // Logs the channel weight as held in the recipe model, before the
                            // division by 1000 that is applied when records are built.
                            arrLog.Add(f.ChannelNo + "   " + f.WeighingValue);
                        }
                    }

                    // A null WorkOrderNo is not equal to the empty string, so it also enters this
                    // branch. Only an exact empty string takes the else path that clears the
                    // error-notify list.
                    if (scaleStart.WorkOrderNo != "")
                    {

                        // Failures from here on are logged to the work log and do not reach the
                        // outer catch. The queue refill and the scheduling decision below
                        // therefore still run for this barrel.
                        try
                        {
                            // Decides whether this barrel still waits for manually weighed outside
                            // material. Scale types up to VirtualManualScale never wait. Types
                            // from BatchCompleteMetering upward wait only when the recipe has
                            // outside materials. Any type between those two bounds leaves
                            // isOutsideWeighing at its previous value, so that value carries over
                            // from the last barrel.
                            if (Convert.ToInt32(SystemClass.SysteSetting.OnLineManualScaleType) <= (int)OnLineManualScaleType.VirtualManualScale
                                || scaleStart.listOutsideFormulaModels == null || scaleStart.listOutsideFormulaModels.Count <= 0)
                            {
                                // For a low scale type, or a recipe without outside materials, the
                                // barrel completes on this pass: labels are printed and records
                                // saved right away.
                                isOutsideWeighing = false;
                            }
                            else if (Convert.ToInt32(SystemClass.SysteSetting.OnLineManualScaleType) >= (int)OnLineManualScaleType.BatchCompleteMetering
                                && (scaleStart.listOutsideFormulaModels != null && scaleStart.listOutsideFormulaModels.Count > 0))
                            {
                                // true sends this barrel down the deferred path. Labels wait for
                                // the manual result, and only the in-barrel records are saved now.
                                isOutsideWeighing = true;
                            }

                            // Both record lists start empty, so the sums and counts used for the
                            // label totals never meet a null list in this method.
                            WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                            workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                            workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                            // Product, order and batch come from the dequeued slot. The later
                            // match against manual-scale results depends on the WorkOrderNo and
                            // Batch set here.
                            workOrderCompletionBarcodeModel.ProductNo = scaleStart.ProductNo;
                            workOrderCompletionBarcodeModel.WorkOrderNo = scaleStart.WorkOrderNo;
                            workOrderCompletionBarcodeModel.Batch = scaleStart.CurrentBatch;
                            // With MES present, the barcode always comes from the MES call or its
                            // composed fallback, and CreateBarcode is not consulted at all.
                            if (SystemClass.SysteSetting.MESExist)
                            {
                                // The composed work order + machine + four-digit batch barcode is
                                // a fallback. If the MES barcode call throws, that composed value
                                // stays in place and the error is only logged. For example, batch
                                // 7 formats as "0007".
                                workOrderCompletionBarcodeModel.Barcode = scaleStart.WorkOrderNo + SystemClass.SysteSetting.MachineID + scaleStart.CurrentBatch.ToString("0000");
                                try
                                {
                                    // The first argument is the business-unit code followed by the
                                    // machine ID, and the second prefixes the machine ID with
                                    // "AWS_". If the call returns, its value replaces the composed
                                    // fallback.
                                    workOrderCompletionBarcodeModel.Barcode = b_WeighingRecord.GetBarcode(SystemClass.SysteSetting.BU_Code + SystemClass.SysteSetting.MachineID, "AWS_" + SystemClass.SysteSetting.MachineID);
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, LogType.WorkLog);
                                }
                            }
                            else
                            {
                                //完工条码生成

                                if (SystemClass.SysteSetting.CreateBarcode)
                                {
                                    try
                                    {
                                        if (barcodePrinter != null)
                                        {
                                            // Whenever CreateBarcode is on and a barcode cannot be
                                            // obtained, the record still gets a fixed literal
                                            // barcode. As a result, several barrels can share the
                                            // same barcode.
                                            workOrderCompletionBarcodeModel.Barcode = barcodePrinter.GetBarcode(SystemClass.SysteSetting.BU_Code, workOrderCompletionBarcodeModel);
                                        }
                                        else
                                        {
                                            workOrderCompletionBarcodeModel.Barcode = "Test0000001";
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        workOrderCompletionBarcodeModel.Barcode = "Test0000001";
                                    }
                                }
                                else
                                {
                                    // The composed barcode is the work order, then the machine ID,
                                    // then the batch padded to four digits. For example, order WO1
                                    // on machine M2 with batch 12 gives "WO1M20012". A batch above
                                    // 9999 prints all its digits, so the length is not fixed.
                                    workOrderCompletionBarcodeModel.Barcode = scaleStart.WorkOrderNo + SystemClass.SysteSetting.MachineID + scaleStart.CurrentBatch.ToString("0000");
                                }
                            }
                            #region 向"完工条码信息表"插入基础数据

                            // For scale types up to VirtualManualScale, outside materials are not
                            // weighed separately. Each one is recorded with its set value as the
                            // weighed value, so those barrels can be completed without waiting for
                            // a manual scale.
                            if (Convert.ToInt32(SystemClass.SysteSetting.OnLineManualScaleType) <= (int)OnLineManualScaleType.VirtualManualScale)
                            {
                                // A null outside list adds nothing. For scale types above
                                // VirtualManualScale this whole block is skipped, the outside list
                                // stays empty, and it contributes 0 to the label totals computed
                                // below.
                                if (scaleStart.listOutsideFormulaModels != null)
                                {
                                    WeighingRecordModel Weighing = new WeighingRecordModel();
                                    foreach (FormulaModel f in scaleStart.listOutsideFormulaModels)
                                    {
                                        Weighing = new WeighingRecordModel();
                                        Weighing.Batch = scaleStart.CurrentBatch;
                                        Weighing.MaterialNo = f.MaterialNo;
                                        Weighing.MaterialName = f.MaterialName;
                                        Weighing.ChannelNo = f.ChannelNo;
                                        Weighing.SetValue = f.SetValue;
                                        Weighing.WeighingValue = f.SetValue;
                                        Weighing.IsError = 0;
                                        Weighing.ChannelNo_Sort = f.ChannelNo_Sort;
                                        workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(Weighing);
                                    }
                                }
                            }
                            // prineWeighing is the label total in the controller's unit. Channel
                            // weights were divided by 1000 when they were recorded, so they are
                            // multiplied back. For example, 1500 and 2500 become 1.5 and 2.5 in
                            // the records, and the label total is 4000 plus the outside set values
                            // ×1000.
                            double prineWeighing = 0;
                            // With no recipe list, no in-barrel records are built, nothing is
                            // printed, prineWeighing stays 0 and CorrectBarcode keeps its previous
                            // value. The save steps further down still run with the lists as they
                            // are.
                            if (scaleStart.listFormulaModels != null)
                            {
                                WeighingRecordModel Weighing = new WeighingRecordModel();
                                // A null or empty alarm list selects the no-alarm path. A
                                // non-empty list goes to the alarm checks, which can still fall
                                // back to the same no-alarm rules when no recognised alarm type is
                                // present.
                                if (scaleStart.listAlarmInformationModels == null || scaleStart.listAlarmInformationModels.Count == 0)
                                {
                                    // AlarmType 0 also decides, in the deferred manual path, that
                                    // only the normal label is printed when the barrel is finally
                                    // completed.
                                    workOrderCompletionBarcodeModel.AlarmType = 0;

                                    foreach (FormulaModel f in scaleStart.listFormulaModels)
                                    {
                                        // In the no-alarm path only channels that actually
                                        // delivered weight are recorded. In the alarm paths,
                                        // channels are filtered on SetValue instead, so undosed
                                        // channels still appear there, filled with their set
                                        // value.
                                        if (f.WeighingValue > 0)
                                        {
                                            // A new record is created per channel, so each list
                                            // entry is a separate object rather than one instance
                                            // overwritten on every pass of the loop.
                                            Weighing = new WeighingRecordModel();
                                            Weighing.Batch = scaleStart.CurrentBatch;
                                            Weighing.MaterialNo = f.MaterialNo;
                                            Weighing.MaterialName = f.MaterialName;
                                            Weighing.ChannelNo = f.ChannelNo;
                                            Weighing.SetValue = f.SetValue;
                                            Weighing.WeighingValue = f.WeighingValue / 1000;
                                            Weighing.IsError = 0;
                                            Weighing.ChannelNo_Sort = f.ChannelNo_Sort;
                                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(Weighing);
                                        }
                                    }

                                    // CorrectBarcode holds the last good barcode. The alarm paths
                                    // clear it to an empty string.
                                    SystemClass.RealTimeValue_2412MS.RealTimeWeighing.CorrectBarcode = workOrderCompletionBarcodeModel.Barcode;

                                    // Example: channel records of 0.8 and 1.2 plus outside set
                                    // values of 0.3 and 0.2 give 2000 + 500 = 2500. The outside
                                    // part uses set values because no manual result exists yet on
                                    // this pass.
                                    prineWeighing = (double)((workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : (workOrderCompletionBarcodeModel.listWeighingRecordModels as List<WeighingRecordModel>).Sum(w => w.WeighingValue)) * 1000)
                                                          + (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ?
                                                          (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels as List<WeighingRecordModel>).Sum(st => st.SetValue) * 1000 : 0);
                                    // When outside material is still pending, nothing is printed
                                    // here. The label is printed later, once the manual scale's
                                    // results are merged, in the isOutsideWeighing branch further
                                    // down.
                                    if (!isOutsideWeighing)
                                    {
                                        // The log line below is written whether or not a printer
                                        // object exists. With no printer it still reports a
                                        // printed label.
                                        if (barcodePrinter != null)
                                        {                                            
                                            barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo,
                                                                        scaleStart.CurrentBatch.ToString(),
                                                                        workOrderCompletionBarcodeModel.ProductNo,
                                                                        prineWeighing,
                                                                        workOrderCompletionBarcodeModel.Barcode,
                                                                        workOrderCompletionBarcodeModel);
                                        }
                                        // Clear drops the queue and channel lines gathered so far,
                                        // so the device log receives only this message. The
                                        // message then stays in arrLog and is carried into the
                                        // work log at the end of the pass.
                                        arrLog.Clear();
                                        arrLog.Add(string.Format("工单【{0}】出桶，没有手工料，微磅计量完成后列印完工条码", workOrderCompletionBarcodeModel.WorkOrderNo));
                                        Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                    }
                                    else
                                    {
                                        // In the pending case the barcode is already fixed on the
                                        // model. Only the label is held back until the
                                        // manual-scale result is merged.
                                        arrLog.Clear();
                                        arrLog.Add(string.Format("工单【{0}】出桶，有手工料，暂不列印完工条码", workOrderCompletionBarcodeModel.WorkOrderNo));
                                        Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                    }
                                }
                                else
                                {
                                    #region 称量报警

                                    // Alarm types are checked in priority order. Hold wins over
                                    // PreemptiveResponse, which wins over
                                    // FlowWeightingStationError. Any other alarm type falls
                                    // through to the plain branch below and is treated as if there
                                    // were no alarm.
                                    if (scaleStart.listAlarmInformationModels.Where(at => at.AlarmType == (int)AlarmType.PreemptiveResponse || at.AlarmType == (int)AlarmType.Hold
                                                                                    || at.AlarmType == (int)AlarmType.FlowWeightingStationError).Count() > 0)
                                    {
                                        // Each alarm branch below assigns ErrorArm from the first
                                        // alarm entry of its own type. It is the ChannelNo_Sort
                                        // that the per-channel rules compare against.
                                        int ErrorArm = 0;
                                        if (scaleStart.listAlarmInformationModels.Where(at => 
                                            at.AlarmType == (int)AlarmType.Hold).Count() > 0)
                                        {
                                            // AlarmType is 1 for Hold and 2 for preemptive
                                            // response. The flow-station branch leaves it at 0,
                                            // which later decides whether the deferred path prints
                                            // an alarm label.
                                            workOrderCompletionBarcodeModel.AlarmType = 1;
                                            // FirstOrDefault cannot return null here, because the
                                            // enclosing Where has already found at least one Hold
                                            // entry. Only the first Hold's channel is used.
                                            ErrorArm = scaleStart.listAlarmInformationModels.Where(at => at.AlarmType == (int)AlarmType.Hold).FirstOrDefault().ChannelNo_Sort;
                                            foreach (FormulaModel f in scaleStart.listFormulaModels)
                                            {
                                                // The alarm paths keep only channels with a positive
                                                // set value. A channel that was weighed but has a
                                                // zero set value is therefore not recorded in these
                                                // paths.
                                                if (f.SetValue > 0)
                                                {
                                                    Weighing = new WeighingRecordModel();
                                                    Weighing.Batch = scaleStart.CurrentBatch;
                                                    Weighing.MaterialNo = f.MaterialNo;
                                                    Weighing.MaterialName = f.MaterialName;
                                                    Weighing.ChannelNo = f.ChannelNo;
                                                    Weighing.ChannelNo_Sort = f.ChannelNo_Sort;
                                                    Weighing.SetValue = f.SetValue;
                                                    // Hold rule. Channels after the alarmed one were not
                                                    // dosed and are recorded at their set value with
                                                    // error 2. The alarmed channel keeps its measured
                                                    // weight and is marked 1. Earlier channels are
                                                    // normal. For example, with ErrorArm = 5: sort 7 →
                                                    // error 2, sort 5 → error 1, sort 3 → error 0.
                                                    if (f.ChannelNo_Sort > ErrorArm)
                                                    {
                                                        Weighing.WeighingValue = f.SetValue;
                                                        Weighing.IsError = 2;
                                                        Weighing.PrintError = 2;
                                                    }
                                                    else if (f.ChannelNo_Sort == ErrorArm)
                                                    {
                                                        Weighing.WeighingValue = f.WeighingValue / 1000;
                                                        Weighing.IsError = 1;
                                                        Weighing.PrintError = 1;
                                                    }
                                                    else
                                                    {
                                                        Weighing.WeighingValue = f.WeighingValue / 1000;
                                                        Weighing.IsError = 0;
                                                        Weighing.PrintError = 0;
                                                    }
                                                    workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(Weighing);
                                                }
                                            }

                                            // The error-notify list is kept to at most three
                                            // entries: the oldest is dropped before the new one is
                                            // added, so the newest barcode is always last. The
                                            // same rule is repeated in each alarm branch.
                                            if (SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.RemoveAt(0);
                                            }
                                            // The barcode is added to the error-notify list as
                                            // soon as the alarm is handled, even when printing for
                                            // this barrel is deferred for outside material.
                                            SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.Add(new WeighingErrorNotify
                                                                                                {
                                                                                                    ErrorBarcode = workOrderCompletionBarcodeModel.Barcode
                                                                                                });
                                            // In the alarm paths the label total is built from set
                                            // values, not measured weights, because undosed
                                            // channels were filled with their set value.
                                            prineWeighing = (double)((workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : (workOrderCompletionBarcodeModel.listWeighingRecordModels as List<WeighingRecordModel>).Sum(w => w.SetValue)) * 1000) + (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ? (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels as List<WeighingRecordModel>).Sum(st => st.SetValue) * 1000 : 0);



                                            // AlarmStation gets the channel number in square
                                            // brackets, for example "[5]". The preemptive branch
                                            // appends pairs instead.
                                            workOrderCompletionBarcodeModel.AlarmStation = string.Format("[{0}]", ErrorArm);

                                            // When outside material is pending, both labels wait.
                                            // The later print in the deferred path adds the alarm
                                            // label because AlarmType is not 0 on this branch.
                                            if (!isOutsideWeighing)
                                            {
                                                if (barcodePrinter != null)
                                                {
                                                    barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo,
                                                                        scaleStart.CurrentBatch.ToString(),
                                                                        workOrderCompletionBarcodeModel.ProductNo,
                                                                        prineWeighing,
                                                                        workOrderCompletionBarcodeModel.Barcode,
                                                                        workOrderCompletionBarcodeModel);

                                                    // The alarm label is printed after the normal label,
                                                    // and only when a printer object exists. The log
                                                    // line is written in either case.
                                                    barcodePrinter.PrintErrorBarcode(workOrderCompletionBarcodeModel);
                                                }
                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，没有手工料，微磅计量完成后列印完工条码", workOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                            }
                                            else
                                            {
                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，暂不列印完工条码", workOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                            }
                                        }
                                        else if (scaleStart.listAlarmInformationModels.Where(at => 
                                            at.AlarmType == (int)AlarmType.PreemptiveResponse).Count() > 0)
                                        {
                                            workOrderCompletionBarcodeModel.AlarmType = 2;
                                            // Only the first preemptive entry is used. As with
                                            // Hold, the enclosing check ensures that at least one
                                            // such entry exists.
                                            ErrorArm = scaleStart.listAlarmInformationModels.Where(at => at.AlarmType == (int)AlarmType.PreemptiveResponse).FirstOrDefault().ChannelNo_Sort;

                                            // Iterating a descending copy adds the records highest
                                            // sort first. In this path the saved and printed
                                            // record list is therefore in reverse channel order,
                                            // unlike the Hold and flow-station paths, which keep
                                            // recipe order.
                                            foreach (FormulaModel f in scaleStart.listFormulaModels.OrderByDescending(cns=>cns.ChannelNo_Sort))
                                            {
                                                if (f.SetValue > 0)
                                                {
                                                    Weighing = new WeighingRecordModel();
                                                    Weighing.Batch = scaleStart.CurrentBatch;
                                                    Weighing.MaterialNo = f.MaterialNo;
                                                    Weighing.MaterialName = f.MaterialName;
                                                    Weighing.ChannelNo = f.ChannelNo;
                                                    Weighing.ChannelNo_Sort = f.ChannelNo_Sort;
                                                    Weighing.SetValue = f.SetValue;
                                                    // Preemptive-response rule. Records are visited from
                                                    // the highest ChannelNo_Sort down, so the outcome of
                                                    // channel N is known before channel N-1 is checked.
                                                    // Worked example with ErrorArm = 3: sorts above 4
                                                    // were never dosed, so they are recorded with their
                                                    // set value and error 2. Sort 4 is marked as the
                                                    // failing channel and "[3][4]" is appended to
                                                    // AlarmStation. Sort 3 is marked only if sort 4
                                                    // produced no error-1 record, for example because
                                                    // its SetValue was 0; in that case it appends
                                                    // "[3][4]". Sorts 2 and below are recorded as
                                                    // weighed.
                                                    if (f.ChannelNo_Sort > 2 * ErrorArm - 2)
                                                    {
                                                        Weighing.WeighingValue = f.SetValue;
                                                        Weighing.IsError = 2;
                                                        Weighing.PrintError = 2;
                                                    }
                                                    else
                                                    {
                                                        // Sorts up to 2·ErrorArm − 4 lie below the failing
                                                        // pair and keep their measured weight. For ErrorArm
                                                        // = 3 that is sorts 1 and 2.
                                                        if (f.ChannelNo_Sort <= 2 * ErrorArm - 4)
                                                        {
                                                            Weighing.WeighingValue = f.WeighingValue / 1000;
                                                            Weighing.IsError = 0;
                                                            Weighing.PrintError = 0;
                                                        }
                                                        else
                                                        {
                                                            // Marks the upper channel of the pair as failing and
                                                            // appends the pair to AlarmStation. For example,
                                                            // sort 8 appends "[7][8]".
                                                            if (f.ChannelNo_Sort == 2 * ErrorArm - 2)
                                                            {
                                                                Weighing.WeighingValue = f.WeighingValue / 1000;
                                                                Weighing.IsError = 1;
                                                                Weighing.PrintError = 1;
                                                                // If AlarmStation is still null, += simply yields
                                                                // the pair text, so the first appended pair becomes
                                                                // the whole value.
                                                                workOrderCompletionBarcodeModel.AlarmStation += string.Format("[{0}][{1}]", f.ChannelNo_Sort - 1, f.ChannelNo_Sort);
                                                            }
                                                            else
                                                            {
                                                                // This branch relies on the descending iteration
                                                                // order: by now a higher channel has already added
                                                                // its record, so an existing error-1 record means
                                                                // the failing pair is already flagged. Changing the
                                                                // OrderByDescending would change which channel gets
                                                                // marked.
                                                                if (workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(pe => pe.PrintError == 1).Count() > 0)
                                                                {
                                                                    Weighing.WeighingValue = f.WeighingValue / 1000;
                                                                    Weighing.IsError = 0;
                                                                     Weighing.PrintError = 0;
                                                                }
                                                                else
                                                                {
                                                                    Weighing.WeighingValue = f.WeighingValue / 1000;
                                                                    Weighing.IsError = 1;
                                                                    Weighing.PrintError = 1;
                                                                    workOrderCompletionBarcodeModel.AlarmStation += string.Format("[{0}][{1}]", f.ChannelNo_Sort, f.ChannelNo_Sort + 1);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(Weighing);
                                                }
                                            }

                                            if (SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.RemoveAt(0);
                                            }
                                            SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.Add(new WeighingErrorNotify
                                            {
                                                ErrorBarcode = workOrderCompletionBarcodeModel.Barcode
                                            });
                                            // The label total here comes from set values only. For
                                            // example, set values 1.0, 2.0 and 0.5 give 3500,
                                            // whatever was actually dosed.
                                            prineWeighing = (double)((workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : (workOrderCompletionBarcodeModel.listWeighingRecordModels as List<WeighingRecordModel>).Sum(w => w.SetValue)) * 1000) + (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ? (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels as List<WeighingRecordModel>).Sum(st => st.SetValue) * 1000 : 0);
                                            if (!isOutsideWeighing)
                                            {
                                                if (barcodePrinter != null)
                                                {
                                                    barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo,
                                                                        scaleStart.CurrentBatch.ToString(),
                                                                        workOrderCompletionBarcodeModel.ProductNo,
                                                                        prineWeighing,
                                                                        workOrderCompletionBarcodeModel.Barcode,
                                                                        workOrderCompletionBarcodeModel);

                                                    barcodePrinter.PrintErrorBarcode(workOrderCompletionBarcodeModel);
                                                }
                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，没有手工料，微磅计量完成后列印完工条码", workOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                            }
                                            else
                                            {
                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，暂不列印完工条码", workOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                            }
                                        }
                                        else
                                        {
                                            // This branch sets AlarmType 0. If the barrel later
                                            // completes through the deferred manual path, only the
                                            // normal label is printed there, while the direct
                                            // print in this branch also prints the alarm label.
                                            workOrderCompletionBarcodeModel.AlarmType = 0;
                                            // Only the first flow-station entry is used. One must
                                            // exist, because the outer check found an entry of one
                                            // of three types and neither Hold nor preemptive
                                            // response was present.
                                            ErrorArm = scaleStart.listAlarmInformationModels.Where(at => at.AlarmType == (int)AlarmType.FlowWeightingStationError).FirstOrDefault().ChannelNo_Sort;
                                            foreach (FormulaModel f in scaleStart.listFormulaModels)
                                            {
                                                if (f.SetValue > 0)
                                                {
                                                    Weighing = new WeighingRecordModel();
                                                    Weighing.Batch = scaleStart.CurrentBatch;
                                                    Weighing.MaterialNo = f.MaterialNo;
                                                    Weighing.MaterialName = f.MaterialName;
                                                    Weighing.ChannelNo = f.ChannelNo;
                                                    Weighing.ChannelNo_Sort = f.ChannelNo_Sort;
                                                    Weighing.SetValue = f.SetValue;
                                                    // Flow-station error rule. With ErrorArm = 3, every
                                                    // channel whose sort is 5 or higher is recorded with
                                                    // its set value and error 2, and sorts 1 to 4 keep
                                                    // their measured weights. No channel is marked with
                                                    // error 1, and AlarmType stays 0 on this branch.
                                                    if (f.ChannelNo_Sort >= 2 * ErrorArm - 1)
                                                    {
                                                        // Boundary: with ErrorArm = 1 the threshold is 1, so
                                                        // every channel with a positive set value is
                                                        // recorded at that set value with error 2.
                                                        Weighing.WeighingValue = f.SetValue;
                                                        Weighing.IsError = 2;
                                                        Weighing.PrintError = 2;
                                                    }
                                                    else
                                                    {
                                                        Weighing.WeighingValue = f.WeighingValue / 1000;
                                                        Weighing.IsError = 0;
                                                        Weighing.PrintError = 0;
                                                    }
                                                    workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(Weighing);
                                                }
                                            }

                                            if (SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.RemoveAt(0);
                                            }
                                            SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.Add(new WeighingErrorNotify
                                            {
                                                ErrorBarcode = workOrderCompletionBarcodeModel.Barcode
                                            });
                                            prineWeighing = (double)((workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : (workOrderCompletionBarcodeModel.listWeighingRecordModels as List<WeighingRecordModel>).Sum(w => w.SetValue)) * 1000) + (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ? (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels as List<WeighingRecordModel>).Sum(st => st.SetValue) * 1000 : 0);
                                            if (!isOutsideWeighing)
                                            {
                                                if (barcodePrinter != null)
                                                {
                                                    barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo,
                                                                        scaleStart.CurrentBatch.ToString(),
                                                                        workOrderCompletionBarcodeModel.ProductNo,
                                                                        prineWeighing,
                                                                        workOrderCompletionBarcodeModel.Barcode,
                                                                        workOrderCompletionBarcodeModel);

                                                    // Called whatever AlarmType holds, and AlarmType is
                                                    // 0 on this branch.
                                                    barcodePrinter.PrintErrorBarcode(workOrderCompletionBarcodeModel);
                                                }

                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，没有手工料，微磅计量完成后列印完工条码", workOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                            }
                                            else
                                            {
                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，暂不列印完工条码", workOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                            }
                                        }
                                        // After any alarm there is no last good barcode, so later
                                        // readers of CorrectBarcode see an empty value.
                                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.CorrectBarcode = "";
                                    }
                                    else
                                    {
                                        // Reached when alarms exist but none is Hold, preemptive
                                        // response or flow-station error. The barrel is then
                                        // recorded by the same rules as the no-alarm path, and
                                        // CorrectBarcode receives its barcode.
                                        workOrderCompletionBarcodeModel.AlarmType = 0;

                                        foreach (FormulaModel f in scaleStart.listFormulaModels)
                                        {
                                            if (f.WeighingValue > 0)
                                            {
                                                Weighing = new WeighingRecordModel();
                                                Weighing.Batch = scaleStart.CurrentBatch;
                                                Weighing.MaterialNo = f.MaterialNo;
                                                Weighing.MaterialName = f.MaterialName;
                                                Weighing.ChannelNo = f.ChannelNo;
                                                Weighing.SetValue = f.SetValue;
                                                Weighing.WeighingValue = f.WeighingValue / 1000;
                                                Weighing.IsError = 0;
                                                Weighing.ChannelNo_Sort = f.ChannelNo_Sort;
                                                workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(Weighing);
                                            }
                                        }

                                        SystemClass.RealTimeValue_2412MS.RealTimeWeighing.CorrectBarcode = workOrderCompletionBarcodeModel.Barcode;

                                        prineWeighing = (double)((workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : (workOrderCompletionBarcodeModel.listWeighingRecordModels as List<WeighingRecordModel>).Sum(w => w.WeighingValue)) * 1000)
                                                              + (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ?
                                                              (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels as List<WeighingRecordModel>).Sum(st => st.SetValue) * 1000 : 0);
                                        // Unlike the first no-alarm path, a printed label here
                                        // writes no device-log line. Only the pending case logs.
                                        if (!isOutsideWeighing)
                                        {
                                            if (barcodePrinter != null)
                                            {
                                                barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo,
                                                                            scaleStart.CurrentBatch.ToString(),
                                                                            workOrderCompletionBarcodeModel.ProductNo,
                                                                            prineWeighing,
                                                                            workOrderCompletionBarcodeModel.Barcode,
                                                                            workOrderCompletionBarcodeModel);
                                            }
                                        }
                                        else
                                        {
                                            arrLog.Clear();
                                            arrLog.Add(string.Format("工单【{0}】出桶，有手工料，暂不列印完工条码", workOrderCompletionBarcodeModel.WorkOrderNo));
                                            Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                        }
                                    }
                                }
                                #endregion
                            }

                            // Without pending outside material the barrel is complete now: the
                            // weighing records are saved, and the order state is updated only on
                            // the order's last batch.
                            if (!isOutsideWeighing)
                            {
                                #region 更新称量基础数据
                                // The one-argument save is used only for a barrel with no pending
                                // outside material, so everything built for it is stored in one
                                // step.
                                AddWeighingRecord(workOrderCompletionBarcodeModel);
                                arrLog.Clear();
                                arrLog.Add(string.Format("工单【{0}】出桶，插入称量记录", workOrderCompletionBarcodeModel.WorkOrderNo));
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);

                                // Only the last batch changes the order state: 3 when the order is
                                // complete, otherwise 1. Stock is booked only for a complete
                                // order.
                                if (scaleStart.Batch == scaleStart.CurrentBatch)
                                {
                                    // State 3 marks a complete order and state 1 is used
                                    // otherwise. Both are set only when the batch that just left
                                    // is the order's last.
                                    bool result = b_WorkOrder.UpdateWorkOrderState(scaleStart.WorkOrderNo, scaleStart.isComplete ? 3 : 1);

                                    if (scaleStart.isComplete)
                                    {
                                        b_WorkOrder.BucketStockWorkOrder(scaleStart.WorkOrderNo, 1);
                                    }
                                }
                                // This line is logged for every completed barrel, including
                                // batches that did not change the order state.
                                arrLog.Clear();
                                arrLog.Add(string.Format("工单【{0}】出桶，更新完工状态", workOrderCompletionBarcodeModel.WorkOrderNo));
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                #endregion
                            }
                            else
                            {
                                try
                                {
                                    // Saves the in-barrel records now. The outside records are
                                    // saved separately, once a matching manual-scale result is
                                    // found.
                                    AddWeighingRecord(workOrderCompletionBarcodeModel, false);
                                    arrLog.Clear();
                                    arrLog.Add(string.Format("工单【{0}】出桶，插入桶内料称量记录", workOrderCompletionBarcodeModel.WorkOrderNo));
                                    Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);

                                    // A null or empty manual-result list parks the barrel in the
                                    // same way as a failed match.
                                    if (listMSWorkOrderCompletionBarcodeModels != null && listMSWorkOrderCompletionBarcodeModels.Count > 0)
                                    {
                                        arrLog.Clear();
                                        arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，手工磅完工列表有数据", workOrderCompletionBarcodeModel.WorkOrderNo));
                                        Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                        // Matches the manual-scale result by work order and batch.
                                        // If none is found, the barrel is parked through
                                        // AddMSScaleSchedulingModelsOut, to be completed when the
                                        // manual result arrives.
                                        WorkOrderCompletionBarcodeModel outsideWorkOrderCompletionBarcodeModel = listMSWorkOrderCompletionBarcodeModels.Where(o =>
                                            o.WorkOrderNo == workOrderCompletionBarcodeModel.WorkOrderNo &&
                                            o.Batch == workOrderCompletionBarcodeModel.Batch)
                                            .OrderBy(o => o.Batch).FirstOrDefault();

                                        if (outsideWorkOrderCompletionBarcodeModel != null)
                                        {
                                            // The outside list is replaced, so any outside records
                                            // built earlier for this barrel are discarded and only
                                            // the manual results are kept.
                                            workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                                            foreach (WeighingRecordModel ff in outsideWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels)
                                            {
                                                // Manual results are already in the recorded unit.
                                                // Unlike the channel weights, they are not divided
                                                // by 1000. Entries with zero weight are dropped.
                                                if (ff.WeighingValue > 0)
                                                {
                                                    WeighingRecordModel Weighing = new WeighingRecordModel();
                                                    Weighing = new WeighingRecordModel();
                                                    // Batch is taken from this barrel. It equals the
                                                    // manual result's batch, because the match required
                                                    // it.
                                                    Weighing.Batch = workOrderCompletionBarcodeModel.Batch;
                                                    Weighing.MaterialNo = ff.MaterialNo;
                                                    Weighing.MaterialName = ff.MaterialName;
                                                    Weighing.ChannelNo = ff.ChannelNo;
                                                    Weighing.SetValue = ff.SetValue;
                                                    Weighing.WeighingValue = ff.WeighingValue;
                                                    Weighing.IsError = 0;
                                                    Weighing.ChannelNo_Sort = ff.ChannelNo_Sort;
                                                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(Weighing);
                                                }
                                            }

                                            prineWeighing = 0;
                                            // Here the outside part is summed from measured
                                            // weights, not set values, because the manual scale
                                            // has now reported them.
                                            prineWeighing = (double)((workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : (workOrderCompletionBarcodeModel.listWeighingRecordModels as List<WeighingRecordModel>).Sum(w => w.WeighingValue)) * 1000)
                                                                  + (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ?
                                                                  (workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels as List<WeighingRecordModel>).Sum(st => st.WeighingValue) * 1000 : 0);

                                            // Without a printer object no label is printed, but
                                            // the completion log line below is still written.
                                            if (barcodePrinter != null)
                                            {

                                                // Hold and preemptive barrels (AlarmType 1 or 2) get
                                                // the alarm label after the normal one. AlarmType 0
                                                // gets only the normal label.
                                                if (workOrderCompletionBarcodeModel.AlarmType == 0)
                                                {
                                                    barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo,
                                                                                scaleStart.CurrentBatch.ToString(),
                                                                                workOrderCompletionBarcodeModel.ProductNo,
                                                                                prineWeighing,
                                                                                workOrderCompletionBarcodeModel.Barcode,
                                                                                workOrderCompletionBarcodeModel);
                                                }
                                                else
                                                {
                                                    barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo,
                                                                                scaleStart.CurrentBatch.ToString(),
                                                                                workOrderCompletionBarcodeModel.ProductNo,
                                                                                prineWeighing,
                                                                                workOrderCompletionBarcodeModel.Barcode,
                                                                                workOrderCompletionBarcodeModel);

                                                    barcodePrinter.PrintErrorBarcode(workOrderCompletionBarcodeModel);
                                                }
                                            }
                                            arrLog.Clear();
                                            arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，条码列印完成", workOrderCompletionBarcodeModel.WorkOrderNo));
                                            Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);


                                            // The in-barrel records were saved above. Emptying the
                                            // list before the second save keeps them from being
                                            // written twice, so that save stores only the outside
                                            // records.
                                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Clear();
                                            workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();

                                            AddWeighingRecord(workOrderCompletionBarcodeModel, true);
                                            arrLog.Clear();
                                            arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，插入桶外料称量记录", workOrderCompletionBarcodeModel.WorkOrderNo));
                                            Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);

                                            // Same last-batch rule as the direct path: state 3 and
                                            // a stock booking for a complete order, state 1
                                            // otherwise.
                                            if (scaleStart.Batch == scaleStart.CurrentBatch)
                                            {
                                                bool result = b_WorkOrder.UpdateWorkOrderState(scaleStart.WorkOrderNo, scaleStart.isComplete ? 3 : 1);

                                                if (scaleStart.isComplete)
                                                {
                                                    b_WorkOrder.BucketStockWorkOrder(scaleStart.WorkOrderNo, 1);
                                                }
                                            }
                                            arrLog.Clear();
                                            arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，更新工单状态", workOrderCompletionBarcodeModel.WorkOrderNo));
                                            Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);

                                            // The matched manual result and its work order's
                                            // screen entry are removed only after a successful
                                            // save. If the save throws, they stay in place for a
                                            // later pass. Exceptions in this block are logged.
                                            listMSWorkOrderCompletionBarcodeModels.Remove(outsideWorkOrderCompletionBarcodeModel);
                                            // If no notify entry has this work order,
                                            // FirstOrDefault returns null and Remove is called
                                            // with null. When several entries share the work
                                            // order, only the first is removed.
                                            MSWorkOrderNotify mSWorkOrderNotify = SystemClass.RealTimeValue_2412MS.listMSWorkOrderNotifys.Where(o => o.WorkOrderNo == workOrderCompletionBarcodeModel.WorkOrderNo).FirstOrDefault();
                                            SystemClass.RealTimeValue_2412MS.listMSWorkOrderNotifys.Remove(mSWorkOrderNotify);
                                            arrLog.Clear();
                                            arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，移除前台界面列表", workOrderCompletionBarcodeModel.WorkOrderNo));
                                            Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                                        }
                                        else
                                        {
                                            AddMSScaleSchedulingModelsOut(workOrderCompletionBarcodeModel, scaleStart);
                                        }
                                    }
                                    else
                                    {
                                        AddMSScaleSchedulingModelsOut(workOrderCompletionBarcodeModel, scaleStart);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, LogType.WorkLog);
                                }
                            }


                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.WorkLog);
                        }
                    }
                    else
                    {
                        // A barrel that carried no work order clears the error-notify list.
                        SystemClass.RealTimeValue_2412MS.listWeighingErrorNotifys.Clear();
                    }

                }
                // These lines follow whatever device-log message the branches above left in
                // arrLog, so the work log starts from that message.
                arrLog.Add(StationName + "*************************** ");
                arrLog.Add(StationName + "刷新");

                #region 更新界面列表

                // The first refresh shows the queue right after the dequeue. A second refresh
                // after scheduling shows the new slot and any flag set on it.
                UpdateQueue();

                #endregion

                #region 空桶调度,空桶工单

                // A new non-weighing slot is always queued, replacing the one dequeued above. The
                // code below may turn it into an empty barrel through ScaleModel.isEmptyBarrel, so
                // the slot must already be in the queue when that flag is set.
                ScaleModel = new ScaleSchedulingNotify();
                ScaleModel.isWeighing = false;
                ScaleModel.listFormulaModels = new List<FormulaModel>();
                ScaleModel.listOutsideFormulaModels = new List<FormulaModel>();
                // The slot is enqueued before any scheduling decision, so the queue regains its
                // length even when the scheduling code below throws.
                qScaleSchedulingModels.Enqueue(ScaleModel);

                UpdateEndEmptyQueue();

                #endregion

                // With no work command loaded, the next recipe is fetched only when continuous
                // production is on. If none arrives and no queued slot is weighing or an empty
                // barrel, the station goes idle and metering ends.
                if (listWorkCommandModels == null || listWorkCommandModels.Count == 0)
                {
                    // Fetching happens only when the previous decision was EmptyBarrel or
                    // SameMeasurement. Any other state, MeasurementEnd included, falls to the else
                    // branch that marks an empty barrel.
                    if (meteringControl == MeteringControl.EmptyBarrel || meteringControl == MeteringControl.SameMeasurement
                        || meteringControl == MeteringControl.EmptyBarrel)
                    {
                        // Without continuous production, result stays false, so the station either
                        // goes idle or keeps the same-measurement state.
                        bool result = false;
                        if (SystemClass.SysteSetting.ContinuousProduction)
                        {
                            // A true result must leave at least one command in
                            // listWorkCommandModels, because the code below reads index 0. If it
                            // does not, the index throws, the outer catch logs it and
                            // UploadDeviceRun is skipped for this pass.
                            result = GetFormulaDetail();
                        }
                        if (result)//当前工单
                        {
                            // A jump command for an order that is already queued, or that just
                            // left the scale, is discarded, so the same order is not started
                            // twice.
                            if (listWorkCommandModels[0].IsJump)
                            {
                                // The check covers every slot still queued, including the
                                // placeholder added just above.
                                if (qScaleSchedulingModels.Where(won => won.WorkOrderNo == listWorkCommandModels[0].WorkOrderNo).Count() > 0)
                                {
                                    //无变更进桶
                                    listWorkCommandModels.Clear();
                                    // Clearing the command while setting SameMeasurement makes the
                                    // next pass try to fetch again.
                                    meteringControl = MeteringControl.SameMeasurement;
                                }
                                else
                                {
                                    if (scaleStart.WorkOrderNo == listWorkCommandModels[0].WorkOrderNo)
                                    {
                                        //无变更进桶
                                        listWorkCommandModels.Clear();
                                        meteringControl = MeteringControl.SameMeasurement;
                                    }
                                    else
                                    {
                                        //变更进桶
                                        UpdateEndQueue();
                                        meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                                        AddMSScaleSchedulingModelsIn();
                                    }
                                }
                            }
                            else
                            {
                                // A command that is not a jump always starts a new recipe barrel,
                                // even when the same order is still queued.
                                UpdateEndQueue();
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                                AddMSScaleSchedulingModelsIn();
                            }
                        }
                        else
                        {
                            // The placeholder just queued counts toward neither flag unless
                            // something has set it, so on its own it does not keep the station
                            // busy.
                            if (qScaleSchedulingModels.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                            {
                                // WriteSysteReady is called before MState changes to IDLE.
                                WriteSysteReady("0");
                                // MState is changed on the UI thread, because this handler runs on
                                // the communication callback thread.
                                btnStart.Dispatcher.Invoke(new Action(delegate
                                {
                                    MState = StateMachine.IDLE;
                                }), null);
                                // Trace: on the next pass with still no command, MeasurementEnd is
                                // not a fetching state, so that pass marks its placeholder as an
                                // empty barrel.
                                meteringControl = MeteringControl.MeasurementEnd;
                            }
                            else
                            {
                                // Barrels are still in the queue, so the station stays active and
                                // the next pass tries to fetch again.
                                meteringControl = MeteringControl.SameMeasurement;
                            }
                        }
                    }
                    else
                    {
                        // When there is no command and the metering state is not one that allows
                        // fetching, the slot just queued becomes an empty barrel.
                        meteringControl = MeteringControl.EmptyBarrel;
                        // Flagging the placeholder that is already queued turns it into an empty
                        // barrel without queuing another slot.
                        ScaleModel.isEmptyBarrel = true;
                    }
                }
                else
                {
                    // While batches remain, CurrentBatch is raised here, before the barrel is
                    // queued, so the queued barrel carries the next batch number. For example,
                    // batch 3 of 5 becomes 4.
                    if (listWorkCommandModels[0].CurrentBatch < listWorkCommandModels[0].Batch)
                    {
                        listWorkCommandModels[0].CurrentBatch += 1;
                        // CurrentBatch has already been raised when the recipe update is tried,
                        // and a failed update does not lower it again.
                        if (listWorkCommandModels[0].UpdateFormula)
                        {
                            // The current command's work order is passed. On success, the same
                            // steps as for a new recipe barrel follow.
                            bool result = UpdateFormulaDetail(listWorkCommandModels[0].WorkOrderNo);
                            if (result)
                            {
                                UpdateEndQueue();
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                                AddMSScaleSchedulingModelsIn();
                            }
                            else
                            {
                                meteringControl = MeteringControl.EmptyBarrel;
                                ScaleModel.isEmptyBarrel = true;

                            }
                        }
                        else if (listWorkCommandModels[0].ISFailureBarrel && meteringControl == MeteringControl.DifferentMeasurementInBarrel)
                        {
                            arrLog.Add("进桶失败重新进桶");
                            UpdateEndQueue();
                            meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                        }
                        else
                        {
                            // Same recipe, next batch: the slot is queued with
                            // SameMeasurementInBarrel.
                            UpdateEndQueue();
                            meteringControl = MeteringControl.SameMeasurementInBarrel;
                            AddMSScaleSchedulingModelsIn();
                        }
                        // The failure flag is cleared on every branch of this block, so each time
                        // it is set it causes at most one retry.
                        listWorkCommandModels[0].ISFailureBarrel = false;
                    }
                    else if (listWorkCommandModels[0].CurrentBatch >= listWorkCommandModels[0].Batch)
                    {
                        // When all batches are done, an empty barrel follows and the command is
                        // dropped. The next cycle then takes the no-command path.
                        meteringControl = MeteringControl.EmptyBarrel;
                        ScaleModel.isEmptyBarrel = true;
                        listWorkCommandModels.Clear();
                    }
                    else
                    {
                        meteringControl = MeteringControl.EmptyBarrel;
                        ScaleModel.isEmptyBarrel = true;
                        listWorkCommandModels.Clear();
                    }
                }

                #region 更新开关信息

                // Builds the log line describing the next barrel's state. Any state not listed
                // adds only the prefix.
                string str2 = "下次称量状态:";

                // This handler never assigns MeteringDefault, so that case can only match a state
                // set outside this method.
                switch (meteringControl)
                {
                    case MeteringControl.MeteringDefault:
                        str2 += "初始状态";
                        break;
                    case MeteringControl.SameMeasurementInBarrel:
                        str2 += "相同配方进桶";
                        break;
                    case MeteringControl.DifferentMeasurementInBarrel:
                        str2 += "不同配方进桶";
                        break;
                    case MeteringControl.EmptyBarrel:
                        str2 += "进空桶";
                        break;
                    case MeteringControl.SameMeasurement:
                        str2 += "相同配方不进桶";
                        break;
                    case MeteringControl.MeasurementEnd:
                        str2 += "计量结束";
                        break;
                }
                arrLog.Add(str2);
                // Logs how many commands remain after the scheduling decision. The count is 0
                // whenever a command was cleared above.
                arrLog.Add("配方个数" + listWorkCommandModels.Count);
                arrLog.Add(StationName + "刷新");
                UpdateQueue();
                // The work log receives everything collected since the last Clear in a single
                // write.
                Log.GetIns().WriteReadmeLog(arrLog, LogType.WorkLog);

                // A fresh list is used so the device log does not repeat the work-log lines above.
                arrLog = new ArrayList();
                arrLog.Add("获取上传资料完成");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.DeviceLog);
                #endregion

                #endregion

                // Restarts the controller read cycle. It runs only when nothing above threw, so a
                // failed pass leaves the next read to be triggered elsewhere.
                UploadDeviceRun();
            }
            catch (Exception ex)
            {
                // Failures here are logged with LogType.Undefined, separate from the work-log
                // entries written by the inner catches.
                Log.GetIns().WriteErrorLog(ex, LogType.Undefined);
            }
        }
    }
}
