/*
 * Takes point values delivered as a string dictionary, converts each listed key and passes it to
 * GetWeighingValue for its scale slot. It then removes the oldest entry from
 * qScaleSchedulingModels. If that entry was weighed and has a work order, it becomes a
 * WorkOrderCompletionBarcodeModel with a barcode, per-channel weighing records and labels, and is
 * saved through AddWeighingRecord. The queue is then rotated by enqueuing a fresh empty
 * ScaleSchedulingNotify, and the next meteringControl state is chosen from listWorkCommandModels,
 * the batch counters and the entries still queued. Progress text gathers in the shared arrLog and
 * is flushed to the logs just before UploadDeviceRun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Xml.Serialization;

using Common;
using ModbusInterface;

using AutoScale.Model;
using AutoScale.Business.PropertyUI;
using AutoScale.Business.Common;
using AutoScale.Business.Common.SystemClass;
using AutoScale.BarcodePrint;
using Melvirix.MicroScale;
using ElmeRen.MicroScale;
using DeviceService;

using SystemClass = AutoScale.Business.Common.SystemClass;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// Interaction logic for MicroScale.xaml
    /// </summary>
    public partial class MicroScale : UserControl
    {

        /// <summary>
        /// Keys that match no case in the switch are ignored. The whole body sits in one try, so an
        /// exception outside the inner record try stops every later step of this call and goes to
        /// the general error log.
        /// </summary>
        private void FpUpLoad_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                //读取称重值，是否已称有值
                decimal dPV = 0;
                // Set on every call before any value is read; nothing in this method resets it.
                isWeighingData = true;

                // arrLog is a shared field. It is replaced here so this call's lines start fresh
                // and are written together to the weighing-complete log near the end.
                arrLog = new ArrayList();

                foreach (var key in pointValue.Keys)
                {
                    // Reset for each key, so dPV only carries the current key's value into
                    // GetWeighingValue.
                    dPV = 0;
                    // Twenty keys map to weighing numbers 1 to 20, two for each ScaleIndex entry.
                    // Number n uses ScaleIndex[(n - 1) / 2] and the label NO.nn, so DD02306 is
                    // number 4 and uses ScaleIndex[1]. Each case first checks that ScaleIndex has
                    // that entry. With only three entries, every key from DD02312 on is skipped
                    // without error.
                    switch (key)
                    {
                        case "DD02300":
                            if (ScaleIndex.Count() > 0)
                            {
                                // The string goes through Convert16To10, then to decimal, and is
                                // divided by 10, so a converted value of 1234 reaches
                                // GetWeighingValue as 123.4. Every case below uses the same
                                // conversion.
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(1, ScaleIndex[0], "NO.01", dPV);
                            }
                            break;
                        case "DD02302":
                            if (ScaleIndex.Count() > 0)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(2, ScaleIndex[0], "NO.02", dPV);
                            }
                            break;
                        case "DD02304":
                            if (ScaleIndex.Count() > 1)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(3, ScaleIndex[1], "NO.03", dPV);
                            }
                            break;
                        case "DD02306":
                            if (ScaleIndex.Count() > 1)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(4, ScaleIndex[1], "NO.04", dPV);
                            }
                            break;
                        case "DD02308":
                            if (ScaleIndex.Count() > 2)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(5, ScaleIndex[2], "NO.05", dPV);
                            }
                            break;
                        case "DD02310":
                            if (ScaleIndex.Count() > 2)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(6, ScaleIndex[2], "NO.06", dPV);
                            }
                            break;
                        case "DD02312":
                            if (ScaleIndex.Count() > 3)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(7, ScaleIndex[3], "NO.07", dPV);
                            }
                            break;
                        case "DD02314":
                            if (ScaleIndex.Count() > 3)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(8, ScaleIndex[3], "NO.08", dPV);
                            }
                            break;
                        case "DD02316":
                            if (ScaleIndex.Count() > 4)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(9, ScaleIndex[4], "NO.09", dPV);
                            }
                            break;
                        case "DD02318":
                            if (ScaleIndex.Count() > 4)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(10, ScaleIndex[4], "NO.10", dPV);
                            }
                            break;
                        case "DD02320":
                            if (ScaleIndex.Count() > 5)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(11, ScaleIndex[5], "NO.11", dPV);
                            }
                            break;
                        case "DD02322":
                            if (ScaleIndex.Count() > 5)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(12, ScaleIndex[5], "NO.12", dPV);
                            }
                            break;
                        case "DD02324":
                            if (ScaleIndex.Count() > 6)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(13, ScaleIndex[6], "NO.13", dPV);
                            }
                            break;
                        case "DD02326":
                            if (ScaleIndex.Count() > 6)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(14, ScaleIndex[6], "NO.14", dPV);
                            }
                            break;
                        case "DD02328":
                            if (ScaleIndex.Count() > 7)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(15, ScaleIndex[7], "NO.15", dPV);
                            }
                            break;
                        case "DD02330":
                            if (ScaleIndex.Count() > 7)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(16, ScaleIndex[7], "NO.16", dPV);
                            }
                            break;
                        case "DD02332":
                            if (ScaleIndex.Count() > 8)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(17, ScaleIndex[8], "NO.17", dPV);
                            }
                            break;
                        case "DD02334":
                            if (ScaleIndex.Count() > 8)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(18, ScaleIndex[8], "NO.18", dPV);
                            }
                            break;
                        case "DD02336":
                            if (ScaleIndex.Count() > 9)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(19, ScaleIndex[9], "NO.19", dPV);
                            }
                            break;
                        case "DD02338":
                            if (ScaleIndex.Count() > 9)
                            {
                                dPV = Convert.ToDecimal(global::Common.Function.GetIns().Convert16To10(pointValue[key])) / 10;
                                GetWeighingValue(20, ScaleIndex[9], "NO.20", dPV);
                            }
                            break;
                    }
                }

                // The queue size is logged before the dequeue, so it still counts the entry about
                // to be handled.
                arrLog.Add(StationName + "队列总数：" + qScaleSchedulingModels.Count);
                arrLog.Add(StationName + "*************************** ");

                // The oldest scheduled entry is taken as the batch this read completes. A fresh
                // entry is enqueued further down, so each successful call removes one entry and
                // adds one.
                var scaleSchedulingModel = qScaleSchedulingModels.Dequeue();

                // Entries not flagged as weighing, such as the empty-barrel entries made below,
                // skip record building and printing. They still go through the queue rotation and
                // next-state logic.
                if (scaleSchedulingModel.isWeighing)
                {
                    arrLog.Add("WorkCommandID     " + scaleSchedulingModel.WorkOrderNo);
                    arrLog.Add("Batch     " + scaleSchedulingModel.CurrentBatch);

                    if (scaleSchedulingModel.listFormulaModels != null)
                    {
                        foreach (var m in scaleSchedulingModel.listFormulaModels)
                        {
                            // These log lines carry the raw channel values, before the division by
                            // 1000 applied to the stored records.
                            arrLog.Add(m.ChannelNo + "   " + m.WeighingValue);
                        }
                    }


                    //更新配方信息到数据库

                    if (scaleSchedulingModel.WorkOrderNo != "")
                    {
                        // An exception from barcode lookup, printing or AddWeighingRecord lands in
                        // the matching catch and goes to the weighing error log. The queue
                        // rotation and next-state decision after this block still run.
                        try
                        {
                            // Both record lists start empty, so the Sum and Count calls in the
                            // print branches work even when no channel qualifies.
                            WorkOrderCompletionBarcodeModel model = new WorkOrderCompletionBarcodeModel();
                            model.listWeighingRecordModels = new List<WeighingRecordModel>();
                            model.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                            model.ProductNo = scaleSchedulingModel.ProductNo;
                            model.WorkOrderNo = scaleSchedulingModel.WorkOrderNo;
                            model.Batch = scaleSchedulingModel.CurrentBatch;
                            model.FinishBatch = scaleSchedulingModel.Batch;
                            model.OperatorID = UserAuthority.Common.Mtd.UserName;

                            // With MES, the barcode comes from b_WeighingRecord.GetBarcode.
                            // Without MES, it comes from the barcode printer when CreateBarcode is
                            // set, and otherwise it is composed locally.
                            if (SystemClass.SysteSetting.MESExist)
                            {
                                // This composed value is the default and stays if the lookup below
                                // throws. It joins the work order, the machine ID and CurrentBatch
                                // padded to four digits, so order W1, machine 2 and batch 7 give
                                // W120007.
                                model.Barcode = scaleSchedulingModel.WorkOrderNo + SystemClass.SysteSetting.MachineID.ToString() + scaleSchedulingModel.CurrentBatch.ToString("0000");

                                try
                                {
                                    // On success this overwrites the composed barcode. A failure
                                    // is only logged, which leaves the composed value in place.
                                    model.Barcode = b_WeighingRecord.GetBarcode(SystemClass.SysteSetting.BU_Code + SystemClass.SysteSetting.MachineID, "AWS_" + SystemClass.SysteSetting.MachineID);
                                }
                                catch (Exception ex)
                                {
                                    global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.WeighingErrorLog);
                                }
                            }
                            else
                            {
                                if (SystemClass.SysteSetting.CreateBarcode)
                                {
                                    try
                                    {
                                        // Without a printer, or when the printer call throws, the
                                        // fixed placeholder barcode is used instead.
                                        if (barcodePrinter != null)
                                            model.Barcode = barcodePrinter.GetBarcode(SystemClass.SysteSetting.BU_Code, model);
                                        else
                                            model.Barcode = "Test0000001";
                                    }
                                    catch (Exception ex)
                                    {
                                        model.Barcode = "Test0000001";
                                    }
                                }
                                else
                                {
                                    // Same composed form as the MES default; batch 12 ends the
                                    // barcode with 0012.
                                    model.Barcode = scaleSchedulingModel.WorkOrderNo + SystemClass.SysteSetting.MachineID.ToString() + scaleSchedulingModel.CurrentBatch.ToString("0000");
                                }

                            }

                            // Stays 0 unless one of the print branches below computes it, and it
                            // is only used for printing.
                            double printWeight = 0;

                            // Outside formula entries are not weighed on the scales. Each is
                            // recorded with its set value as the weighing value and no error. It
                            // is not divided by 1000 like the scale channels.
                            if (scaleSchedulingModel.listOutsideFormulaModels != null)
                            {
                                WeighingRecordModel wm = new WeighingRecordModel();
                                foreach (var m in scaleSchedulingModel.listOutsideFormulaModels)
                                {
                                    wm = new WeighingRecordModel();
                                    wm.Batch = scaleSchedulingModel.CurrentBatch;
                                    wm.MaterialNo = m.MaterialNo;
                                    wm.MaterialName = m.MaterialName;
                                    wm.ChannelNo = m.ChannelNo;
                                    wm.SetValue = m.SetValue;
                                    wm.WeighingValue = m.SetValue;
                                    wm.IsError = 0;
                                    wm.ChannelNo_Sort = m.ChannelNo_Sort;
                                    model.listOutsideWeighingRecordModels.Add(wm);
                                }
                            }

                            // Without a formula list, no scale records are built and nothing is
                            // printed. The model, holding any outside records, is still passed to
                            // AddWeighingRecord below.
                            if (scaleSchedulingModel.listFormulaModels != null)
                            {
                                WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                                //如果异常信息为空
                                if (scaleSchedulingModel.listAlarmInformationModels == null || scaleSchedulingModel.listAlarmInformationModels.Count == 0)
                                {
                                    model.AlarmType = 0;
                                    // In the clean case only channels with a positive weighed
                                    // value are recorded. The value is divided by 1000, so 2500 is
                                    // stored as 2.5 and multiplied back to 2500 for the label
                                    // weight.
                                    foreach (var m in scaleSchedulingModel.listFormulaModels)
                                    {
                                        if (m.WeighingValue > 0)
                                        {
                                            weighingRecordModel = new WeighingRecordModel();
                                            weighingRecordModel.Batch = scaleSchedulingModel.CurrentBatch;
                                            weighingRecordModel.MaterialNo = m.MaterialNo;
                                            weighingRecordModel.MaterialName = m.MaterialName;
                                            weighingRecordModel.ChannelNo = m.ChannelNo;
                                            weighingRecordModel.SetValue = m.SetValue;
                                            weighingRecordModel.WeighingValue = m.WeighingValue / 1000;
                                            weighingRecordModel.IsError = 0;
                                            weighingRecordModel.ChannelNo_Sort = m.ChannelNo_Sort;
                                            model.listWeighingRecordModels.Add(weighingRecordModel);
                                        }
                                    }

                                    // A clean batch publishes its barcode as the correct one;
                                    // every alarm branch below clears this value instead.
                                    SystemClass.RealTimeValue.RealTimeWeighing.CorrectBarcode = model.Barcode;
                                    // In this branch the label weight adds outside set values to
                                    // the weighed total, as in the normal-print branch further
                                    // down.
                                    printWeight = Convert.ToDouble((model.listWeighingRecordModels == null ? 0 : model.listWeighingRecordModels.Sum(w => w.WeighingValue) * 1000) + (model.listOutsideWeighingRecordModels.Count > 0 ? model.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));
                                    // Printing is skipped when there is no printer, but the record
                                    // is still saved below.
                                    if (barcodePrinter != null)
                                        barcodePrinter.PrintBarcode(model.WorkOrderNo, scaleSchedulingModel.CurrentBatch.ToString(), model.ProductNo, printWeight, model.Barcode, model);
                                }
                                //如果异常信息不为空
                                else
                                {
                                    //如果报警信息有称量完成后对电子秤开门的信号
                                    if (scaleSchedulingModel.listAlarmInformationModels.Where(at => at.AlarmType == 2 || at.AlarmType == 3 || at.AlarmType == 5).Count() > 0)
                                    {
                                        // Reached only when an alarm of type 2, 3 or 5 exists;
                                        // other alarm types fall through to the normal print
                                        // branch. Type 2 takes precedence over 3, and 3 over 5.
                                        // errorAlarmType holds the ChannelNo_Sort of the first
                                        // matching alarm and decides which channels count as
                                        // errors.
                                        int errorAlarmType = 0;
                                        //如果正在放料的信号中含有配方的设定值
                                        if (scaleSchedulingModel.listAlarmInformationModels.Where(at => at.AlarmType == 2).Count() > 0)
                                        {
                                            // Alarm type 2 maps to model AlarmType 1. Every
                                            // channel with a positive set value is recorded, split
                                            // around the alarmed channel. Later channels get their
                                            // set value and error 2, the alarmed channel gets its
                                            // weighed value and error 1, and earlier channels get
                                            // their weighed value with no error. With
                                            // errorAlarmType 5, channels 3, 5 and 7 get codes 0, 1
                                            // and 2.
                                            model.AlarmType = 1;
                                            // FirstOrDefault returns an alarm here, because the
                                            // Where check just above found at least one of type 2.
                                            errorAlarmType = scaleSchedulingModel.listAlarmInformationModels.Where(at => at.AlarmType == 2).FirstOrDefault().ChannelNo_Sort;
                                            foreach (var m in scaleSchedulingModel.listFormulaModels)
                                            {
                                                if (m.SetValue > 0)
                                                {
                                                    weighingRecordModel = new WeighingRecordModel();
                                                    weighingRecordModel.Batch = scaleSchedulingModel.CurrentBatch;
                                                    weighingRecordModel.MaterialNo = m.MaterialNo;
                                                    weighingRecordModel.MaterialName = m.MaterialName;
                                                    weighingRecordModel.ChannelNo = m.ChannelNo;
                                                    weighingRecordModel.ChannelNo_Sort = m.ChannelNo_Sort;
                                                    weighingRecordModel.SetValue = m.SetValue;
                                                    if (m.ChannelNo_Sort > errorAlarmType)
                                                    {
                                                        // Channels after the alarm take their set value in
                                                        // place of a weight, so the label weight stays at
                                                        // the formula total.
                                                        weighingRecordModel.WeighingValue = m.SetValue;
                                                        weighingRecordModel.IsError = 2;
                                                        weighingRecordModel.PrintError = 2;
                                                    }
                                                    else if (m.ChannelNo_Sort == errorAlarmType)
                                                    {
                                                        // The alarmed channel keeps its weighed value,
                                                        // divided by 1000, with code 1 for both stored and
                                                        // printed error.
                                                        weighingRecordModel.WeighingValue = m.WeighingValue / 1000;
                                                        weighingRecordModel.IsError = 1;
                                                        weighingRecordModel.PrintError = 1;
                                                    }
                                                    else
                                                    {
                                                        weighingRecordModel.WeighingValue = m.WeighingValue / 1000;
                                                        weighingRecordModel.IsError = 0;
                                                        weighingRecordModel.PrintError = 0;
                                                    }
                                                    model.listWeighingRecordModels.Add(weighingRecordModel);
                                                }
                                            }

                                            // The oldest notification is dropped before adding, so
                                            // this code never grows the list past three entries.
                                            // The new entry carries this batch's barcode.
                                            if (SystemClass.RealTimeValue.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                SystemClass.RealTimeValue.listWeighingErrorNotifys.RemoveAt(0);
                                            }

                                            SystemClass.RealTimeValue.listWeighingErrorNotifys.Add(new WeighingErrorNotify
                                            {
                                                ErrorBarcode = model.Barcode
                                            });

                                            // The error label weight uses set values, with scale
                                            // values and outside set values multiplied by 1000.
                                            printWeight = Convert.ToDouble((model.listWeighingRecordModels == null ? 0 : model.listWeighingRecordModels.Sum(w => w.SetValue) * 1000) + (model.listOutsideWeighingRecordModels.Count > 0 ? model.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));
                                            // Names the alarmed channel in brackets, for example
                                            // [5] when errorAlarmType is 5.
                                            model.AlarmStation = string.Format("[{0}]", errorAlarmType);


                                            if (barcodePrinter != null)
                                            {
                                                // The normal label prints first, then the error
                                                // label from the same model.
                                                barcodePrinter.PrintBarcode(model.WorkOrderNo, scaleSchedulingModel.CurrentBatch.ToString(), model.ProductNo, printWeight, model.Barcode, model);
                                                barcodePrinter.PrintErrorBarcode(model);
                                            }
                                        }
                                        else if (scaleSchedulingModel.listAlarmInformationModels.Where(at => at.AlarmType == 3).Count() > 0)
                                        {
                                            // Alarm type 3 maps to model AlarmType 2. Thresholds
                                            // come from errorAlarmType e: above 2e-2 gives the set
                                            // value and error 2, at or below 2e-4 gives the
                                            // weighed value with no error, and exactly 2e-2 gives
                                            // error 1. The one value left for whole numbers, 2e-3,
                                            // gets error 1 only if no earlier record has
                                            // PrintError 1. With e = 5, channel 9 gets 2, channel
                                            // 8 gets 1 and [8], and channels 7 and 6 get 0.
                                            model.AlarmType = 2;
                                            errorAlarmType = scaleSchedulingModel.listAlarmInformationModels.Where(at => at.AlarmType == 3).FirstOrDefault().ChannelNo_Sort;
                                            // Descending order matters: channel 2e-2 is handled
                                            // before 2e-3. Channel 2e-3 is only flagged when 2e-2
                                            // produced no record, for example because its set
                                            // value is zero.
                                            foreach (var m in scaleSchedulingModel.listFormulaModels.OrderByDescending(cns => cns.ChannelNo_Sort))
                                            {
                                                if (m.SetValue > 0)
                                                {
                                                    weighingRecordModel = new WeighingRecordModel();
                                                    weighingRecordModel.Batch = scaleSchedulingModel.CurrentBatch;
                                                    weighingRecordModel.MaterialNo = m.MaterialNo;
                                                    weighingRecordModel.MaterialName = m.MaterialName;
                                                    weighingRecordModel.ChannelNo = m.ChannelNo;
                                                    weighingRecordModel.ChannelNo_Sort = m.ChannelNo_Sort;
                                                    weighingRecordModel.SetValue = m.SetValue;
                                                    if (m.ChannelNo_Sort > 2 * errorAlarmType - 2)
                                                    {
                                                        weighingRecordModel.WeighingValue = m.SetValue;
                                                        weighingRecordModel.IsError = 2;
                                                        weighingRecordModel.PrintError = 2;
                                                    }
                                                    else if (m.ChannelNo_Sort <= 2 * errorAlarmType - 4)
                                                    {
                                                        weighingRecordModel.WeighingValue = m.WeighingValue / 1000;
                                                        weighingRecordModel.IsError = 0;
                                                        weighingRecordModel.PrintError = 0;
                                                    }
                                                    else if (m.ChannelNo_Sort == 2 * errorAlarmType - 2)
                                                    {
                                                        weighingRecordModel.WeighingValue = m.WeighingValue / 1000;
                                                        weighingRecordModel.IsError = 1;
                                                        weighingRecordModel.PrintError = 1;
                                                        // AlarmStation is appended to in this branch rather
                                                        // than set, and receives at most one bracketed
                                                        // number from these two cases.
                                                        model.AlarmStation += string.Format("[{0}]", m.ChannelNo_Sort);
                                                    }
                                                    else if (model.listWeighingRecordModels.Where(pe => pe.PrintError == 1).Count() <= 0)
                                                    {
                                                        weighingRecordModel.WeighingValue = m.WeighingValue / 1000;
                                                        weighingRecordModel.IsError = 1;
                                                        weighingRecordModel.PrintError = 1;
                                                        // Reports the station as one above this channel,
                                                        // which is the same number the 2e-2 case would have
                                                        // reported.
                                                        model.AlarmStation += string.Format("[{0}]", m.ChannelNo_Sort + 1);
                                                    }
                                                    else
                                                    {
                                                        weighingRecordModel.WeighingValue = m.WeighingValue / 1000;
                                                        weighingRecordModel.IsError = 0;
                                                        weighingRecordModel.PrintError = 0;
                                                    }
                                                    model.listWeighingRecordModels.Add(weighingRecordModel);
                                                }
                                            }
                                            // Same three-entry cap and barcode notification as in
                                            // the type 2 branch.
                                            if (SystemClass.RealTimeValue.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                SystemClass.RealTimeValue.listWeighingErrorNotifys.RemoveAt(0);
                                            }

                                            SystemClass.RealTimeValue.listWeighingErrorNotifys.Add(new WeighingErrorNotify
                                            {
                                                ErrorBarcode = model.Barcode
                                            });
                                            // As in the type 2 branch, the label weight sums set
                                            // values rather than weighed values.
                                            printWeight = Convert.ToDouble((model.listWeighingRecordModels == null ? 0 : model.listWeighingRecordModels.Sum(w => w.SetValue) * 1000) + (model.listOutsideWeighingRecordModels.Count > 0 ? model.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                            if (barcodePrinter != null)
                                            {
                                                barcodePrinter.PrintBarcode(model.WorkOrderNo, scaleSchedulingModel.CurrentBatch.ToString(), model.ProductNo, printWeight, model.Barcode, model);
                                                barcodePrinter.PrintErrorBarcode(model);
                                            }
                                        }
                                        else
                                        {
                                            // Only a type 5 alarm is left, so FirstOrDefault finds
                                            // one. AlarmType stays 0 and AlarmStation is not set.
                                            // Channels at or beyond 2e-1 get their set value with
                                            // error 2, and the rest get their weighed value. With
                                            // e = 5, channels 9 and up are error 2 and channels 8
                                            // and below are normal.
                                            model.AlarmType = 0;
                                            errorAlarmType = scaleSchedulingModel.listAlarmInformationModels.Where(at => at.AlarmType == 5).FirstOrDefault().ChannelNo_Sort;
                                            foreach (var m in scaleSchedulingModel.listFormulaModels)
                                            {
                                                if (m.SetValue > 0)
                                                {
                                                    weighingRecordModel = new WeighingRecordModel();
                                                    weighingRecordModel.Batch = scaleSchedulingModel.CurrentBatch;
                                                    weighingRecordModel.MaterialNo = m.MaterialNo;
                                                    weighingRecordModel.MaterialName = m.MaterialName;
                                                    weighingRecordModel.ChannelNo = m.ChannelNo;
                                                    weighingRecordModel.ChannelNo_Sort = m.ChannelNo_Sort;
                                                    weighingRecordModel.SetValue = m.SetValue;
                                                    if (m.ChannelNo_Sort >= 2 * errorAlarmType - 1)
                                                    {
                                                        weighingRecordModel.WeighingValue = m.SetValue;
                                                        weighingRecordModel.IsError = 2;
                                                        weighingRecordModel.PrintError = 2;
                                                    }
                                                    else
                                                    {
                                                        weighingRecordModel.WeighingValue = m.WeighingValue / 1000;
                                                        weighingRecordModel.IsError = 0;
                                                        weighingRecordModel.PrintError = 0;
                                                    }
                                                    model.listWeighingRecordModels.Add(weighingRecordModel);
                                                }
                                            }

                                            if (SystemClass.RealTimeValue.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                SystemClass.RealTimeValue.listWeighingErrorNotifys.RemoveAt(0);
                                            }

                                            SystemClass.RealTimeValue.listWeighingErrorNotifys.Add(new WeighingErrorNotify
                                            {
                                                ErrorBarcode = model.Barcode
                                            });
                                            printWeight = Convert.ToDouble((model.listWeighingRecordModels == null ? 0 : model.listWeighingRecordModels.Sum(w => w.SetValue) * 1000) + (model.listOutsideWeighingRecordModels.Count > 0 ? model.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                            if (barcodePrinter != null)
                                            {
                                                barcodePrinter.PrintBarcode(model.WorkOrderNo, scaleSchedulingModel.CurrentBatch.ToString(), model.ProductNo, printWeight, model.Barcode, model);
                                                // Both labels print here as in the other alarm
                                                // branches, even though AlarmType is 0.
                                                barcodePrinter.PrintErrorBarcode(model);
                                            }
                                        }
                                        // After any alarm branch, no correct barcode is published
                                        // for this batch.
                                        SystemClass.RealTimeValue.RealTimeWeighing.CorrectBarcode = "";
                                    }
                                    //正常打印
                                    else
                                    {
                                        // Alarms exist but none is of type 2, 3 or 5, so the batch
                                        // is recorded and printed by the same rules as the
                                        // no-alarm branch.
                                        model.AlarmType = 0;
                                        foreach (var m in scaleSchedulingModel.listFormulaModels)
                                        {
                                            if (m.WeighingValue > 0)
                                            {
                                                weighingRecordModel = new WeighingRecordModel();
                                                weighingRecordModel.Batch = scaleSchedulingModel.CurrentBatch;
                                                weighingRecordModel.MaterialNo = m.MaterialNo;
                                                weighingRecordModel.MaterialName = m.MaterialName;
                                                weighingRecordModel.ChannelNo = m.ChannelNo;
                                                weighingRecordModel.SetValue = m.SetValue;
                                                weighingRecordModel.WeighingValue = m.WeighingValue / 1000;
                                                weighingRecordModel.IsError = 0;
                                                weighingRecordModel.ChannelNo_Sort = m.ChannelNo_Sort;
                                                model.listWeighingRecordModels.Add(weighingRecordModel);
                                            }
                                        }

                                        SystemClass.RealTimeValue.RealTimeWeighing.CorrectBarcode = model.Barcode;
                                        // The normal label weight adds outside set values to the
                                        // weighed total, both multiplied by 1000.
                                        printWeight = Convert.ToDouble((model.listWeighingRecordModels == null ? 0 : model.listWeighingRecordModels.Sum(w => w.WeighingValue) * 1000) + (model.listOutsideWeighingRecordModels.Count > 0 ? model.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                        if (barcodePrinter != null)
                                            barcodePrinter.PrintBarcode(model.WorkOrderNo, scaleSchedulingModel.CurrentBatch.ToString(), model.ProductNo, printWeight, model.Barcode, model);
                                    }
                                }
                            }

                            //检测是否完成
                            model.isComplete = scaleSchedulingModel.isComplete;
                            // Saves the record whichever branch ran, with the completion flag
                            // copied from the entry. It is also reached when printing was skipped
                            // or the formula list is null.
                            AddWeighingRecord(model);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.WeighingErrorLog);
                        }
                    }
                    else
                    {
                        // Without a work order number, nothing is saved and the pending error
                        // notifications are emptied.
                        SystemClass.RealTimeValue.listWeighingErrorNotifys.Clear();
                    }
                }

                arrLog.Add(StationName + "*************************** ");
                arrLog.Add(StationName + "刷新");
                // UpdateQueue runs here after the dequeue and again near the end, once the next
                // state has been chosen.
                UpdateQueue();

                // A fresh non-weighing entry with empty lists replaces the dequeued one, keeping
                // the queue length unchanged. Branches below may flag ScaleModel as an empty
                // barrel.
                ScaleModel = new ScaleSchedulingNotify();
                ScaleModel.isWeighing = false;
                ScaleModel.listFormulaModels = new List<FormulaModel>();
                ScaleModel.listOutsideFormulaModels = new List<FormulaModel>();
                qScaleSchedulingModels.Enqueue(ScaleModel);

                UpdateEndEmptyQueue();

                //如果当前工单为空，处理下一个配方
                if (listWorkCommandModels == null || listWorkCommandModels.Count == 0)
                {
                    //当前配方计量下，不进桶
                    if (meteringControl == MeteringControl.EmptyBarrel || meteringControl == MeteringControl.SameMeasurement)
                    {
                        //自动计量
                        bool isFormula = false;
                        //更新配方信息
                        if (SystemClass.SysteSetting.ContinuousProduction)
                        {
                            // GetFormulaDetail only runs when continuous production is enabled.
                            // Otherwise isFormula stays false and control goes to the end-or-wait
                            // check.
                            isFormula = GetFormulaDetail();
                        }

                        // When isFormula is true the code reads listWorkCommandModels[0], so the
                        // list must hold an entry whenever GetFormulaDetail returns true.
                        if (isFormula)
                        {
                            //true:进桶
                            if (listWorkCommandModels[0].IsJump)
                            {
                                //判断下一个入桶工单的生产工单的当前批次是否已有称量完成的批次，如果有删除工单，刷新后进的下一个工单的批次是正确的
                                if (qScaleSchedulingModels.Where(won => won.WorkOrderNo == listWorkCommandModels[0].WorkOrderNo).Count() > 0)
                                {
                                    // The new command is dropped and measuring continues without a
                                    // new barrel when any queued entry already has this work
                                    // order.
                                    listWorkCommandModels.Clear();
                                    meteringControl = MeteringControl.SameMeasurement;
                                }
                                else
                                {
                                    // The command is also dropped when the batch just dequeued had
                                    // the same work order.
                                    if (scaleSchedulingModel.WorkOrderNo == listWorkCommandModels[0].WorkOrderNo)
                                    {
                                        listWorkCommandModels.Clear();
                                        meteringControl = MeteringControl.SameMeasurement;
                                    }
                                    else
                                    {
                                        //不同配方需要入桶
                                        bool isChange = UpdateEndQueue();
                                        // A different work order enters a barrel: UpdateEndQueue
                                        // is called and the state becomes
                                        // DifferentMeasurementInBarrel.
                                        meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                                    }
                                }

                            }
                            else
                            {
                                //不同配方需要入桶
                                bool isChange = UpdateEndQueue();
                                // Commands not flagged IsJump always enter a barrel as a different
                                // formula, with no check against the queue.
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                            }

                        }
                        else
                        {
                            //判断是否结束
                            if (qScaleSchedulingModels.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                            {
                                // No queued entry is weighing or an empty barrel, so measurement
                                // ends. Ready is written as 0, the state machine goes to IDLE and
                                // meteringControl becomes MeasurementEnd.
                                WriteSysteReady("0");
                                // MState is set through the button's dispatcher so the change runs
                                // on that control's thread. Invoke waits for it to finish before
                                // MeasurementEnd is set.
                                btnStart.Dispatcher.Invoke(new System.Action(() =>
                                {
                                    MState = StateMachine.IDLE;
                                }));

                                meteringControl = MeteringControl.MeasurementEnd;
                            }
                            else
                            {
                                // Queued work remains, so the state stays SameMeasurement and this
                                // check repeats on a later call.
                                meteringControl = MeteringControl.SameMeasurement;
                            }
                        }
                    }
                    //继续进空桶
                    else
                    {
                        // Any other state, such as MeteringDefault, MeasurementEnd or either
                        // in-barrel state, leads to an empty barrel next.
                        meteringControl = MeteringControl.EmptyBarrel;
                        ScaleModel.isEmptyBarrel = true;

                    }
                }
                else
                {
                    //批次时处理不同工单切换，等待批次计数由于当前工单不断刷新而重置
                    if (listWorkCommandModels[0].CurrentBatch < listWorkCommandModels[0].Batch)
                    {
                        // The batch counter advances once per call while it is below Batch. With
                        // Batch 3 and CurrentBatch 2 it becomes 3, and the next call takes the
                        // else branch that clears the list.
                        listWorkCommandModels[0].CurrentBatch += 1;
                        //单工单批次切换，或单工单物料配方更新
                        if (listWorkCommandModels[0].UpdateFormula)
                        {
                            // A pending formula update is applied first. If UpdateFormulaDetail
                            // reports a change, the flag is cleared and the batch enters a barrel
                            // as a different formula. Otherwise the next slot becomes an empty
                            // barrel and UpdateFormula stays set for the next call.
                            bool isChange = UpdateFormulaDetail(listWorkCommandModels[0].WorkOrderNo);
                            if (isChange)
                            {
                                listWorkCommandModels[0].UpdateFormula = false;
                                isChange = UpdateEndQueue();
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                            }
                            else
                            {
                                meteringControl = MeteringControl.EmptyBarrel;
                                ScaleModel.isEmptyBarrel = true;
                            }
                        }
                        else if (listWorkCommandModels[0].ISFailureBarrel && meteringControl == MeteringControl.DifferentMeasurementInBarrel)
                        {
                            // A failed barrel entry while the state is already
                            // DifferentMeasurementInBarrel is retried with that same state.
                            arrLog.Add("进桶失败重新进桶");
                            bool isChange = UpdateEndQueue();
                            meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                        }
                        else
                        {
                            //不同批次继续入桶
                            bool isChange = UpdateEndQueue();
                            // Default for the next batch of the same order: it enters a barrel
                            // with the same formula.
                            meteringControl = MeteringControl.SameMeasurementInBarrel;
                        }
                        // The failure flag is cleared after every batch advance, whichever branch
                        // ran, so one flag setting triggers at most one retry.
                        listWorkCommandModels[0].ISFailureBarrel = false;
                    }
                    else if (listWorkCommandModels[0].CurrentBatch >= listWorkCommandModels[0].Batch)
                    {
                        // All batches are done: the next slot is an empty barrel and the command
                        // list is cleared, so the next call takes the no-command path above.
                        meteringControl = MeteringControl.EmptyBarrel;
                        ScaleModel.isEmptyBarrel = true;
                        listWorkCommandModels.Clear();
                    }
                }
                
                string s = "下次称量状态:";
                // Builds the log text for the chosen state. A state not listed adds no text after
                // the prefix.
                switch (meteringControl)
                {
                    case MeteringControl.MeteringDefault:
                        s += "初始状态";
                        break;
                    case MeteringControl.SameMeasurementInBarrel:
                        s += "相同配方进桶";
                        break;
                    case MeteringControl.DifferentMeasurementInBarrel:
                        s += "不同配方进桶";
                        break;
                    case MeteringControl.EmptyBarrel:
                        s += "进空桶";
                        break;
                    case MeteringControl.SameMeasurement:
                        s += "相同配方不进桶";
                        break;
                    case MeteringControl.MeasurementEnd:
                        s += "计量结束";
                        break;
                    default:
                        break;
                }

                arrLog.Add(s);

                // Logs how many work commands remain after this call's changes.
                arrLog.Add("配方个数" + listWorkCommandModels.Count);
                arrLog.Add(StationName + "刷新");

                UpdateQueue();

                // All lines gathered in arrLog go to the weighing-complete log at once. arrLog is
                // then replaced with a single line for the real-data log.
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.WeighingCompleteLog);
                arrLog = new ArrayList();
                arrLog.Add("获取上传资料完成");
                // Both logs and UploadDeviceRun run only after the next state is decided. An
                // exception earlier in the outer try skips all three.
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.RealDataLog);

                //设备运行记录上传
                UploadDeviceRun();
            }
            catch (Exception ex)
            {
                // Any exception outside the inner record try ends the call here and goes to the
                // general error log. Steps after the failing one do not run in this call.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ErrorLog);
            }
        }
    }
}
