/*
 * Handles the controller's reply to the weighing read. Each scale register becomes a weight, and
 * the finished batch slot is taken off qScaleSchedulingModels. For a weighed slot with a work
 * order, a WeighingRecordModel is built, labelled, stored and closed out. Alarm types 2, 3 and 5
 * decide which channels carry actual weights and which carry set values and error flags. An empty
 * slot then replaces the dequeued one, and listWorkCommandModels together with meteringControl
 * choose the state for the next barrel. Log lines gather in arrLog, and the handler ends by
 * starting UploadDeviceRun on a background thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using AutoScale.Business.PropertyUI;
using AutoScale.Business.Common.SystemClass;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using Common;
using AutoScale.BarcodePrint;
using System.Windows.Threading;
using UserAuthority.BLL;
using UserAuthority.Model;
using UserAuthority.Common;
using System.Threading;
using System.Windows.Media.Effects;

using Melvirix;

using Mtd = UserAuthority.Common.Mtd;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MichoScale.xaml 的互動邏輯
    /// </summary>
    public partial class SMicroScale : UserControl
       {
        #region 上传读取数据处理
        /// <summary>
        /// 上传读取数据处理完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FpUpLoad_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The flag is set before any processing. This releases the three-second wait in
            // GetWeighingData at once, so slow record building below does not make that method
            // repeat the read.
            try
            {
                // Marks that upload data is being handled. It is not reset in this method.
                isWeighingData = true;
                // Each upload starts a new log list, so entries are not mixed between batches.
                arrLog = new ArrayList();
                // Keys come from the read reply and are matched one by one. The order in which
                // they arrive is the order in which GetWeighingValue is called for the scales.
                foreach (string adress in pointValue.Keys)
                {
                    // Reset for each address. Each matching case overwrites it before use, so no
                    // weight from the previous scale carries into the next call.
                    decimal dbWeighingValue = 0;
                 
                    // String switch matching is exact and case-sensitive, and there is no default
                    // case. An address in any other form falls through with no call made.
                    switch (adress)
                    {
                        // Scale n is read from DD02300 + 2*(n-1). A scale is skipped when
                        // ScaleIndex has fewer than n entries, so unused addresses are ignored.
                        case "DD02300":
                            // Count() > 0 means ScaleIndex[0] exists, so the index read on the
                            // call below cannot go out of range.
                            if (ScaleIndex.Count() > 0)
                            {
                                // The reply text for this address goes through Convert16To10 to
                                // give the integer raw value used below.
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                // The raw register value is divided by 10 to give the weight with
                                // one decimal place. Example: 12345 becomes 1234.5.
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                // Passes the 1-based scale position, the matching ScaleIndex
                                // entry, the display label and the scaled weight. Every later case
                                // follows this pattern, with the index one below the position.
                                GetWeighingValue(1, ScaleIndex[0], "NO.01", dbWeighingValue);
                            }
                            break;
                        // Scale 2 sits at 2300 + 2*1 = 2302, and it needs a second ScaleIndex
                        // entry.
                        case "DD02302":
                            if (ScaleIndex.Count() > 1)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                // Position 2 pairs with ScaleIndex[1] and the label NO.02.
                                GetWeighingValue(2, ScaleIndex[1], "NO.02", dbWeighingValue);
                            }

                            break;
                        // Scale 3: 2300 + 2*2 = 2304, which uses ScaleIndex[2].
                        case "DD02304":
                            if (ScaleIndex.Count() > 2)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                GetWeighingValue(3, ScaleIndex[2], "NO.03", dbWeighingValue);
                            }

                            break;
                        // Scale 4: 2300 + 2*3 = 2306, which needs at least four ScaleIndex
                        // entries.
                        case "DD02306":
                            if (ScaleIndex.Count() > 3)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                GetWeighingValue(4, ScaleIndex[3], "NO.04", dbWeighingValue);
                            }

                            break;
                        // Scale 5: 2300 + 2*4 = 2308.
                        case "DD02308":
                            if (ScaleIndex.Count() > 4)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                GetWeighingValue(5, ScaleIndex[4], "NO.05", dbWeighingValue);
                            }

                            break;
                        // Scale 6: 2300 + 2*5 = 2310, which needs six ScaleIndex entries.
                        case "DD02310":
                            if (ScaleIndex.Count() > 5)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                GetWeighingValue(6, ScaleIndex[5], "NO.06", dbWeighingValue);
                            }

                            break;
                        // Scale 7: 2300 + 2*6 = 2312.
                        case "DD02312":
                            if (ScaleIndex.Count() > 6)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                GetWeighingValue(7, ScaleIndex[6], "NO.07", dbWeighingValue);
                            }

                            break;
                        // Scale 8: 2300 + 2*7 = 2314, checked against a count above 7.
                        case "DD02314":
                            if (ScaleIndex.Count() > 7)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                GetWeighingValue(8, ScaleIndex[7], "NO.08", dbWeighingValue);
                            }

                            break;
                        // Scale 9: 2300 + 2*8 = 2316.
                        case "DD02316":
                            if (ScaleIndex.Count() > 8)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                GetWeighingValue(9, ScaleIndex[8], "NO.09", dbWeighingValue);
                            }

                            break;
                        // Scale 10: 2300 + 2*9 = 2318.
                        case "DD02318":
                            if (ScaleIndex.Count() > 9)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                GetWeighingValue(10, ScaleIndex[9], "NO.10", dbWeighingValue);
                            }

                            break;
                        // Scale 11: 2300 + 2*10 = 2320, which uses ScaleIndex[10].
                        case "DD02320":
                            if (ScaleIndex.Count() > 10)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                GetWeighingValue(11, ScaleIndex[10], "NO.11", dbWeighingValue);
                            }

                            break;
                        // Scale 12 is the last read address: 2300 + 2*11 = 2322, which needs all
                        // twelve ScaleIndex entries.
                        case "DD02322":
                            if (ScaleIndex.Count() > 11)
                            {
                                int Result = Function.GetIns().Convert16To10(pointValue[adress]);
                                dbWeighingValue = decimal.Parse(Result.ToString()) / 10;

                                GetWeighingValue(12, ScaleIndex[11], "NO.12", dbWeighingValue);
                            }
                            break;
                    }
                }
                // The queue count is logged before the dequeue, so it includes the batch being
                // finished.
                arrLog.Add(StationName + "队列总数：" + qScaleSchedulingModels.Count);
                // This separator closes the queue-size entry in the log, ahead of the details of
                // the dequeued batch.
                arrLog.Add(StationName + "*************************** ");

                // Dequeue throws on an empty queue. The outer catch then logs the exception, and
                // the thread that notifies the controller is never started for this call.
                ScaleModel = qScaleSchedulingModels.Dequeue();
                // Only a slot that was actually weighed produces log details, a record and labels.
                // Other slots go straight on to the queue refill below.
                if (ScaleModel.isWeighing)
                {
                    arrLog.Add("WorkCommandID     " + ScaleModel.WorkOrderNo);
                    arrLog.Add("Batch     " + ScaleModel.CurrentBatch);
                    // A null formula list only skips this logging. The record building below
                    // checks the same list again on its own.
                    if (ScaleModel.listFormulaModels != null)
                    {
                        foreach (FormulaModel item in ScaleModel.listFormulaModels)
                        {
                            // Logs the raw weighed value, before the division by 1000 applied when
                            // the record is built.
                            arrLog.Add(item.ChannelNo + "   " + item.WeighingValue);
                        }
                    }
                    // A weighed slot whose work order number is exactly the empty string gets no
                    // record. In that case the else branch below only empties the error notify
                    // list.
                    if (ScaleModel.WorkOrderNo != "")
                    {
                        try
                        {
                            // Both record lists are created empty up front, so the Count and Sum
                            // calls in the label totals below never meet a null outside list.
                            WorkOrderCompletionBarcodeModel Model = new WorkOrderCompletionBarcodeModel();

                            Model.listWeighingRecordModels = new List<WeighingRecordModel>();
                            Model.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                            Model.ProductNo = ScaleModel.ProductNo;
                            Model.WorkOrderNo = ScaleModel.WorkOrderNo;
                            Model.Batch = ScaleModel.CurrentBatch;
                            // The operator is the user name current at the moment this upload is
                            // handled.
                            Model.OperatorID = Mtd.UserName;

                            // With MES present, the barcode comes from
                            // b_WeighingRecord.GetBarcode. Without it, either the printer makes
                            // one or the composed form is used.
                            if (SysteSetting.MESExist)
                            {
                                //取得条码编号
                                Model.Barcode = ScaleModel.WorkOrderNo + SysteSetting.MachineID.ToString() + ScaleModel.CurrentBatch.ToString("0000");

                                //获取BarCode
                                try
                                {
                                    // The composed barcode above stays in place if this call
                                    // throws, so a batch always has some barcode.
                                    Model.Barcode = b_WeighingRecord.GetBarcode(SysteSetting.BU_Code + SysteSetting.MachineID.ToString(), "AWS_" + SysteSetting.MachineID.ToString());
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_TYPE_ErrorFile);
                                }
                            }
                            else
                            {
                                // With CreateBarcode off, the barcode is the work order number,
                                // the machine ID and the batch padded to four digits. For example,
                                // WO1, machine 7 and batch 12 give WO170012.
                                if (SysteSetting.CreateBarcode)
                                {
                                    try
                                    {
                                        if (barcodePrinter != null)
                                        {
                                            // The literal fallback is used both when no printer is
                                            // attached and when the printer call throws.
                                            Model.Barcode = barcodePrinter.GetBarcode(SysteSetting.BU_Code, Model);
                                        }
                                        else
                                        {
                                            Model.Barcode = "Test0000001";
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        Model.Barcode = "Test0000001";
                                    }
                                }
                                else
                                {
                                    //取得条码编号
                                    Model.Barcode = ScaleModel.WorkOrderNo + SysteSetting.MachineID.ToString() + ScaleModel.CurrentBatch.ToString("0000");
                                }
                            }

                            // This total is printed on the label. It stays 0.0 when the formula
                            // list is null, and in that case no label is printed at all.
                            double weigh = 0.0;
                            //如果有加入的外部秤重料 放在前面
                            if (ScaleModel.listOutsideFormulaModels != null)
                            {
                                // Outside-weighed material is never weighed here. Its set value is
                                // recorded as the weighed value, it is never flagged as an error,
                                // and it is not divided by 1000.
                                WeighingRecordModel wrmTmp = new WeighingRecordModel();
                                foreach (FormulaModel item in ScaleModel.listOutsideFormulaModels)
                                {
                                    wrmTmp = new WeighingRecordModel();
                                    wrmTmp.Batch = ScaleModel.CurrentBatch;
                                    wrmTmp.MaterialNo = item.MaterialNo;
                                    wrmTmp.MaterialName = item.MaterialName;
                                    wrmTmp.ChannelNo = item.ChannelNo;
                                    wrmTmp.SetValue = item.SetValue;
                                    wrmTmp.WeighingValue = item.SetValue;
                                    wrmTmp.IsError = 0;
                                    wrmTmp.ChannelNo_Sort = item.ChannelNo_Sort;
                                    Model.listOutsideWeighingRecordModels.Add(wrmTmp);
                                }
                            }

                            // Main channels are handled only when the formula list exists.
                            // Otherwise the record holds only outside material and is still stored
                            // by AddWeighingRecord below.
                            if (ScaleModel.listFormulaModels != null)
                            {
                                WeighingRecordModel wrmTmp = new WeighingRecordModel();
                                // A null or empty alarm list counts as a good batch. Any alarm
                                // sends control to the branch that inspects alarm types.
                                if (ScaleModel.listAlarmInformationModels == null || ScaleModel.listAlarmInformationModels.Count == 0)
                                {
                                    // AlarmType 0 on the record marks a batch without a reported
                                    // error.
                                    Model.AlarmType = 0;

                                    foreach (FormulaModel item in ScaleModel.listFormulaModels)
                                    {
                                        // A good batch records only channels that actually
                                        // received weight. The error branches record every channel
                                        // with a positive set value instead.
                                        if (item.WeighingValue > 0)
                                        {
                                            wrmTmp = new WeighingRecordModel();
                                            wrmTmp.Batch = ScaleModel.CurrentBatch;
                                            wrmTmp.MaterialNo = item.MaterialNo;
                                            wrmTmp.MaterialName = item.MaterialName;
                                            wrmTmp.ChannelNo = item.ChannelNo;
                                            wrmTmp.SetValue = item.SetValue;
                                            // Actual weights are stored divided by 1000. The label
                                            // total multiplies the sum back by 1000. Example: 2500
                                            // and 1500 are stored as 2.5 and 1.5, which print as
                                            // 4000.
                                            wrmTmp.WeighingValue = item.WeighingValue / 1000;
                                            wrmTmp.IsError = 0;
                                            wrmTmp.ChannelNo_Sort = item.ChannelNo_Sort;
                                            Model.listWeighingRecordModels.Add(wrmTmp);
                                        }
                                    }

                                    // The barcode is published as the latest good one only when
                                    // the batch had no alarms.
                                    SRealTimeValue.RealTimeWeighing.CorrectBarcode = Model.Barcode;

                                    // The good-batch total adds the stored weights, scaled back up
                                    // by 1000, to the outside set values times 1000. For example,
                                    // 2.5 + 1.5 stored plus an outside set value of 0.2 gives 4000
                                    // + 200 = 4200.
                                    weigh = (double)((Model.listWeighingRecordModels == null ? 0 : Model.listWeighingRecordModels.Sum(w => w.WeighingValue)) * 1000) + (double)((Model.listOutsideWeighingRecordModels.Count > 0 ? Model.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                    // Without a printer no label is made, but the record is still
                                    // stored by AddWeighingRecord below.
                                    if (barcodePrinter != null)
                                    {
                                        barcodePrinter.PrintBarcode(Model.WorkOrderNo, ScaleModel.CurrentBatch.ToString(), Model.ProductNo, weigh, Model.Barcode, Model);
                                    }
                                }
                                else
                                {
                                    //有错误出出现
                                    if (ScaleModel.listAlarmInformationModels.Count(at => at.AlarmType == 2 || at.AlarmType == 3 || at.AlarmType==5) > 0)
                                    {
                                        // WeighingID holds the ChannelNo_Sort of the first alarm
                                        // of the chosen type. It splits the channels into those
                                        // before, at and after the failure.
                                        int WeighingID = 0;
                                        //错误类型
                                        if (ScaleModel.listAlarmInformationModels.Where(at => at.AlarmType == 2).Count() > 0)
                                        {
                                            // Type 2 is checked first and wins over types 3 and 5.
                                            // It is written to the record as AlarmType 1.
                                            Model.AlarmType = 1;

                                            // FirstOrDefault finds an alarm here because the
                                            // enclosing check found at least one type 2. Later
                                            // type 2 alarms do not change the split.
                                            WeighingID = ScaleModel.listAlarmInformationModels.Where(at => at.AlarmType == 2).FirstOrDefault().ChannelNo_Sort;

                                            // Channels are visited in list order here, while the
                                            // type 3 branch sorts them by ChannelNo_Sort, highest
                                            // first.
                                            foreach (FormulaModel item in ScaleModel.listFormulaModels)
                                            {
                                                // Channels without a positive set value are left out
                                                // of error records, even if weight was recorded on
                                                // them.
                                                if (item.SetValue > 0)
                                                {
                                                    wrmTmp = new WeighingRecordModel();
                                                    wrmTmp.Batch = ScaleModel.CurrentBatch;
                                                    wrmTmp.MaterialNo = item.MaterialNo;
                                                    wrmTmp.MaterialName = item.MaterialName;
                                                    wrmTmp.ChannelNo = item.ChannelNo;
                                                    wrmTmp.ChannelNo_Sort = item.ChannelNo_Sort;
                                                    wrmTmp.SetValue = item.SetValue;
                                                    // For a type 2 alarm, channels after the alarmed one
                                                    // are recorded at their set value and flagged 2. The
                                                    // alarmed channel keeps its actual weight and is
                                                    // flagged 1, and earlier channels are normal.
                                                    // Example: WeighingID 3 gives channels 4 and up
                                                    // flagged 2, channel 3 flagged 1, and channels 1 and
                                                    // 2 flagged 0.
                                                    if (item.ChannelNo_Sort > WeighingID)   //比当前错误的这个还大
                                                    {
                                                        // The set value is stored unscaled, while actual
                                                        // weights in the other branches are divided by 1000.
                                                        wrmTmp.WeighingValue = item.SetValue;
                                                        wrmTmp.IsError = 2;
                                                        wrmTmp.PrintError = 2;
                                                    }
                                                    else if (item.ChannelNo_Sort == WeighingID)//比当前错误的这个是相同
                                                    {
                                                        wrmTmp.WeighingValue = item.WeighingValue / 1000;
                                                        wrmTmp.IsError = 1;
                                                        wrmTmp.PrintError = 1;
                                                    }
                                                    else
                                                    {
                                                        wrmTmp.WeighingValue = item.WeighingValue / 1000;
                                                        wrmTmp.IsError = 0;
                                                        wrmTmp.PrintError = 0;
                                                    }
                                                    Model.listWeighingRecordModels.Add(wrmTmp);
                                                }
                                            }

                                            // The error notify list holds at most three barcodes.
                                            // The oldest is dropped before a new one is added.
                                            if (SRealTimeValue.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                SRealTimeValue.listWeighingErrorNotifys.RemoveAt(0);
                                            }

                                            // The new barcode goes to the end of the list, after
                                            // any older entry was removed from the front.
                                            SRealTimeValue.listWeighingErrorNotifys.Add(new WeighingErrorNotify { ErrorBarcode = Model.Barcode });

                                            // On an error label, the total is built from set
                                            // values, because channels after the failure carry set
                                            // values rather than weights. Outside material set
                                            // values are added with the same 1000 scaling that the
                                            // recorded channels get.
                                            weigh = (double)((Model.listWeighingRecordModels == null ? 0 : Model.listWeighingRecordModels.Sum(w => w.SetValue)) * 1000) + (double)((Model.listOutsideWeighingRecordModels.Count > 0 ? Model.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));
                                            // The alarmed channel is written in brackets, for
                                            // example "[4]".
                                            Model.AlarmStation = string.Format("[{0}]", WeighingID);

                                            if (barcodePrinter != null)
                                            {
                                                // An error batch gets the normal label with the
                                                // set-value total and also a separate error label
                                                // printed from the same record.
                                                barcodePrinter.PrintBarcode(Model.WorkOrderNo, ScaleModel.CurrentBatch.ToString(), Model.ProductNo, weigh, Model.Barcode, Model);
                                                barcodePrinter.PrintErrorBarcode(Model);
                                            }
                                        }
                                        else if (ScaleModel.listAlarmInformationModels.Where(at => at.AlarmType == 3).Count() > 0)
                                        {
                                            // Type 3 is used only when no type 2 alarm exists, and
                                            // it is written to the record as AlarmType 2. Its
                                            // FirstOrDefault below finds an alarm, since the
                                            // branch condition counted at least one.
                                            Model.AlarmType = 2;

                                            //当前错误这个的工位码
                                            WeighingID = ScaleModel.listAlarmInformationModels.Where(at => at.AlarmType == 3).FirstOrDefault().ChannelNo_Sort;

                                            // Because of the descending order, the record list is
                                            // built from the highest channel down. The stored
                                            // records keep that order.
                                            foreach (FormulaModel item in ScaleModel.listFormulaModels.OrderByDescending(cns => cns.ChannelNo_Sort))
                                            {
                                                if (item.SetValue > 0)
                                                {
                                                    wrmTmp = new WeighingRecordModel();
                                                    wrmTmp.Batch = ScaleModel.CurrentBatch;
                                                    wrmTmp.MaterialNo = item.MaterialNo;
                                                    wrmTmp.MaterialName = item.MaterialName;
                                                    wrmTmp.ChannelNo = item.ChannelNo;
                                                    wrmTmp.ChannelNo_Sort = item.ChannelNo_Sort;
                                                    wrmTmp.SetValue = item.SetValue;
                                                    // Channels are visited from the highest
                                                    // ChannelNo_Sort down. Any channel at or above the
                                                    // alarmed one (sort > WeighingID - 1) is recorded at
                                                    // its set value and flagged 2. The channel just
                                                    // before it is flagged 1 and added to AlarmStation.
                                                    // Example: WeighingID 5 gives channels 5 and up
                                                    // flagged 2, channel 4 flagged 1, and channels 1 to
                                                    // 3 recorded with their actual weight.
                                                    if (item.ChannelNo_Sort > WeighingID - 1)
                                                    {
                                                        // If no channel has sort WeighingID - 1, for example
                                                        // when WeighingID is 1 and sorts start at 1, no
                                                        // channel is flagged 1 and nothing is appended to
                                                        // AlarmStation.
                                                        wrmTmp.WeighingValue = item.SetValue;
                                                        wrmTmp.IsError = 2;
                                                        wrmTmp.PrintError = 2;
                                                    }
                                                    else if (item.ChannelNo_Sort == WeighingID - 1)//比当前错误的这个少1
                                                    {
                                                        wrmTmp.WeighingValue = item.WeighingValue / 1000;
                                                        wrmTmp.IsError = 1;
                                                        wrmTmp.PrintError = 1;
                                                        // Appends the channel before the alarmed one, for
                                                        // example "[4]" when WeighingID is 5.
                                                        Model.AlarmStation += string.Format("[{0}]", item.ChannelNo_Sort);
                                                    }
                                                    else
                                                    {
                                                        wrmTmp.WeighingValue = item.WeighingValue / 1000;
                                                        wrmTmp.IsError = 0;
                                                        wrmTmp.PrintError = 0;
                                                    }
                                                    Model.listWeighingRecordModels.Add(wrmTmp);
                                                }
                                            }

                                            if (SRealTimeValue.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                SRealTimeValue.listWeighingErrorNotifys.RemoveAt(0);
                                            }

                                            SRealTimeValue.listWeighingErrorNotifys.Add(new WeighingErrorNotify { ErrorBarcode = Model.Barcode });

                                            // The same set-value total as the type 2 branch, with
                                            // outside set values added on top.
                                            weigh = (double)((Model.listWeighingRecordModels == null ? 0 : Model.listWeighingRecordModels.Sum(w => w.SetValue)) * 1000) + (double)((Model.listOutsideWeighingRecordModels.Count > 0 ? Model.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                            if (barcodePrinter != null)
                                            {
                                                barcodePrinter.PrintBarcode(Model.WorkOrderNo, ScaleModel.CurrentBatch.ToString(), Model.ProductNo, weigh, Model.Barcode, Model);
                                                barcodePrinter.PrintErrorBarcode(Model);
                                            }
                                        }
                                        else
                                        {
                                            // Reached only when type 5 is the one error type among
                                            // 2, 3 and 5 in the alarm list.
                                            Model.AlarmType = 0;

                                            // FirstOrDefault finds an alarm here. The outer check
                                            // required a type 2, 3 or 5 alarm, and the two
                                            // branches above took types 2 and 3.
                                            WeighingID = ScaleModel.listAlarmInformationModels.Where(at => at.AlarmType == 5).FirstOrDefault().ChannelNo_Sort;

                                            foreach (FormulaModel item in ScaleModel.listFormulaModels)
                                            {
                                                if (item.SetValue > 0)
                                                {
                                                    wrmTmp = new WeighingRecordModel();
                                                    wrmTmp.Batch = ScaleModel.CurrentBatch;
                                                    wrmTmp.MaterialNo = item.MaterialNo;
                                                    wrmTmp.MaterialName = item.MaterialName;
                                                    wrmTmp.ChannelNo = item.ChannelNo;
                                                    wrmTmp.ChannelNo_Sort = item.ChannelNo_Sort;
                                                    wrmTmp.SetValue = item.SetValue;
                                                    // For a type 5 alarm, the alarmed channel itself and
                                                    // every later channel are recorded at set value and
                                                    // flagged 2. No channel gets flag 1, and
                                                    // Model.AlarmType stays 0.
                                                    if (item.ChannelNo_Sort >= WeighingID)
                                                    {
                                                        // Example: WeighingID 3 records channels 3 and up at
                                                        // their set value with flag 2, and keeps channels 1
                                                        // and 2 at their actual weight with flag 0.
                                                        wrmTmp.WeighingValue = item.SetValue;
                                                        wrmTmp.IsError = 2;
                                                        wrmTmp.PrintError = 2;
                                                    }
                                                    else
                                                    {
                                                        wrmTmp.WeighingValue = item.WeighingValue / 1000;
                                                        wrmTmp.IsError = 0;
                                                        wrmTmp.PrintError = 0;
                                                    }
                                                    Model.listWeighingRecordModels.Add(wrmTmp);
                                                }
                                            }

                                            if (SRealTimeValue.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                SRealTimeValue.listWeighingErrorNotifys.RemoveAt(0);
                                            }

                                            SRealTimeValue.listWeighingErrorNotifys.Add(new WeighingErrorNotify { ErrorBarcode = Model.Barcode });

                                            // The label total is again built from set values, as
                                            // in the other two error branches.
                                            weigh = (double)((Model.listWeighingRecordModels == null ? 0 : Model.listWeighingRecordModels.Sum(w => w.SetValue)) * 1000) + (double)((Model.listOutsideWeighingRecordModels.Count > 0 ? Model.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                            if (barcodePrinter != null)
                                            {
                                                // Both the normal label and the error label are
                                                // printed, as for types 2 and 3.
                                                barcodePrinter.PrintBarcode(Model.WorkOrderNo, ScaleModel.CurrentBatch.ToString(), Model.ProductNo, weigh, Model.Barcode, Model);
                                                barcodePrinter.PrintErrorBarcode(Model);
                                            }
                                        }

                                        // Clearing the correct barcode after an error keeps the
                                        // screen from showing the previous good barcode for this
                                        // batch.
                                        SRealTimeValue.RealTimeWeighing.CorrectBarcode = "";
                                    }
                                    else
                                    {
                                        // Alarms are present, but none is of type 2, 3 or 5. The
                                        // batch is recorded like a good one, including publishing
                                        // its barcode as the latest correct one.
                                        Model.AlarmType = 0;
                                        foreach (FormulaModel item in ScaleModel.listFormulaModels)
                                        {
                                            if (item.WeighingValue > 0)
                                            {
                                                wrmTmp = new WeighingRecordModel();
                                                wrmTmp.Batch = ScaleModel.CurrentBatch;
                                                wrmTmp.MaterialNo = item.MaterialNo;
                                                wrmTmp.MaterialName = item.MaterialName;
                                                wrmTmp.ChannelNo = item.ChannelNo;
                                                wrmTmp.SetValue = item.SetValue;
                                                wrmTmp.WeighingValue = item.WeighingValue / 1000;
                                                wrmTmp.IsError = 0;
                                                wrmTmp.ChannelNo_Sort = item.ChannelNo_Sort;
                                                Model.listWeighingRecordModels.Add(wrmTmp);
                                            }
                                        }

                                        SRealTimeValue.RealTimeWeighing.CorrectBarcode = Model.Barcode;

                                        // As in the good-batch total: stored weights times 1000
                                        // plus outside set values times 1000.
                                        weigh = (double)((Model.listWeighingRecordModels == null ? 0 : Model.listWeighingRecordModels.Sum(w => w.WeighingValue)) * 1000) + (double)((Model.listOutsideWeighingRecordModels.Count > 0 ? Model.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                        if (barcodePrinter != null)
                                        {
                                            barcodePrinter.PrintBarcode(Model.WorkOrderNo, ScaleModel.CurrentBatch.ToString(), Model.ProductNo, weigh, Model.Barcode, Model);
                                        }
                                    }
                                }
                            }

                            // The record is stored for every weighed batch with a work order,
                            // whatever the alarm outcome. If this throws, the work order update
                            // below is skipped for this batch.
                            AddWeighingRecord(Model);

                            // The work order status is written only on its last batch, as 3 when
                            // complete and otherwise 1. Stock is deducted only when complete.
                            if (ScaleModel.Batch == ScaleModel.CurrentBatch)
                            {
                                // isCompleteBool takes the result of the state update. It is
                                // overwritten later by the formula reload result.
                                isCompleteBool = b_WorkOrder.UpdateWorkOrderState(ScaleModel.WorkOrderNo, ScaleModel.isComplete ? 3 : 1);
                                if (ScaleModel.isComplete)
                                {
                                    b_WorkOrder.BucketStockWorkOrder(ScaleModel.WorkOrderNo, 1); //进桶退库存
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures while recording or printing are only logged, so the queue
                            // handling below still runs and the controller is still notified.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_TYPE_ErrorFile);
                        }
                    }
                    else
                    {
                        //无工单 第一次开机
                        SRealTimeValue.listWeighingErrorNotifys.Clear();
                    }
                }

                // Closes the batch block in the log, matching the separator written before the
                // dequeue.
                arrLog.Add(StationName + "*************************** ");

                arrLog.Add(StationName + "刷新");
                // UpdateQueue runs twice per upload: here, after the finished slot has left the
                // queue, and at the end, after the new slot and the next state are set.
                UpdateQueue();

                // The finished slot is kept so a jumping work order can be compared with the batch
                // that just ended.
                ScaleSchedulingNotify lastScaleModel = ScaleModel;
                ScaleModel = new ScaleSchedulingNotify();
                ScaleModel.isWeighing = false;
                // The new slot starts as not weighing, with empty, non-null formula lists.
                // isEmptyBarrel is set further down only on the paths that queue an empty barrel.
                ScaleModel.listFormulaModels = new List<FormulaModel>();
                ScaleModel.listOutsideFormulaModels = new List<FormulaModel>();
                // A fresh empty slot replaces the one dequeued, so the queue length stays the same
                // after each upload.
                qScaleSchedulingModels.Enqueue(ScaleModel);   //将空桶加入队列

                // Called after the enqueue, so the new slot is already at the tail when it runs.
                UpdateEndEmptyQueue();  //证明进桶成功

                // With no pending work commands, the next state depends on the current
                // meteringControl. With commands, it depends on the batch counter of the first
                // command.
                if (listWorkCommandModels == null || listWorkCommandModels.Count == 0)
                {

                    // Only EmptyBarrel and SameMeasurement go on to continuous production or to
                    // ending. Every other state takes the else branch and queues an empty barrel.
                    if (meteringControl == MeteringControl.EmptyBarrel || meteringControl == MeteringControl.SameMeasurement)
                    {
                        bool isMatchingFormulaDetail = false;

                        // GetFormulaDetail is consulted only when continuous production is on.
                        // When it returns true, the lines below read listWorkCommandModels[0].
                        if (SysteSetting.ContinuousProduction)  //如果已经配置了连续配方就重新获取
                        {
                            isMatchingFormulaDetail = GetFormulaDetail();  //匹配
                        }

                        if (isMatchingFormulaDetail)   //有连续配方  下一步为不同配方进桶
                        {
                            // A jumping work order that is already queued, or that is the batch
                            // just finished, is dropped and the same measurement continues.
                            // Otherwise its barrel enters as a different formula.
                            if (listWorkCommandModels[0].IsJump)
                            {
                                // Example: if any queued slot still carries the jump order's work
                                // order number, the jump order is discarded.
                                if (qScaleSchedulingModels.Where(won => won.WorkOrderNo == listWorkCommandModels[0].WorkOrderNo).Count() > 0)
                                {
                                    listWorkCommandModels.Clear();
                                    meteringControl = MeteringControl.SameMeasurement;
                                }
                                else
                                {
                                    // The queue had no match, so the jump order is compared with
                                    // the batch just dequeued, which lastScaleModel holds.
                                    if (lastScaleModel.WorkOrderNo == listWorkCommandModels[0].WorkOrderNo)
                                    {
                                        listWorkCommandModels.Clear();
                                        meteringControl = MeteringControl.SameMeasurement;
                                    }
                                    else
                                    {
                                        // bSuccess keeps the result of UpdateEndQueue.
                                        // meteringControl is set the same way whatever that result
                                        // is.
                                        bSuccess = UpdateEndQueue();
                                        meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                                    }
                                }   
                            }
                            else
                            {
                                // A non-jumping work order from continuous production always
                                // enters as a different formula in a barrel.
                                bSuccess = UpdateEndQueue();
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                            }
                        }
                        else
                        {
                            // With no weighing or empty-barrel slots left, the controller is told
                            // the system is not ready. The state is set to IDLE on the UI thread
                            // through the dispatcher, and measurement ends.
                            if (qScaleSchedulingModels.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)   //是否没有新的任务
                            {
                                WriteSysteReady("0");
                                this.btnStart.Dispatcher.Invoke(new Action(() => { MState = StateMachine.IDLE; }));
                                meteringControl = MeteringControl.MeasurementEnd;
                            }
                            else
                            {
                                // Weighing or empty-barrel slots are still pending, so weighing
                                // goes on without a new barrel.
                                meteringControl = MeteringControl.SameMeasurement;
                            }
                        }
                    }
                    else
                    {
                        // Any other state marks the newly queued slot as an empty barrel.
                        meteringControl = MeteringControl.EmptyBarrel;
                        ScaleModel.isEmptyBarrel = true;
                    }
                }
                else
                {
              
                    // The batch counter advances before the next barrel is queued. Example: with
                    // Batch 5 and CurrentBatch 4 it becomes 5. The next upload then sees 5 >= 5
                    // and clears the order.
                    if (listWorkCommandModels[0].CurrentBatch < listWorkCommandModels[0].Batch)  //当前的批次小于总批次
                    {
                        listWorkCommandModels[0].CurrentBatch = listWorkCommandModels[0].CurrentBatch+1;  //累加  批次
                        // UpdateFormula asks for the formula of this work order to be reloaded
                        // before the batch is queued.
                        if (listWorkCommandModels[0].UpdateFormula)
                        {
                            // The formula is reloaded when flagged. The flag is cleared only on
                            // success, so a failed reload is retried on the next batch while an
                            // empty barrel is queued.
                            isCompleteBool = UpdateFormulaDetail(listWorkCommandModels[0].WorkOrderNo);
                            if (isCompleteBool)
                            {
                                listWorkCommandModels[0].UpdateFormula = false;
                                bSuccess = UpdateEndQueue();
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                            }
                            else
                            {
                                meteringControl = MeteringControl.EmptyBarrel;
                                ScaleModel.isEmptyBarrel = true;
                            }
                        }
                        else
                        {
                            // A failed barrel during different-formula entry is queued again as a
                            // different formula.
                            if (listWorkCommandModels[0].ISFailureBarrel && meteringControl == MeteringControl.DifferentMeasurementInBarrel)
                            {
                                // The repeated entry is written to the log list before the slot is
                                // queued again.
                                arrLog.Add("进桶失败重新进桶");
                                bSuccess = UpdateEndQueue();
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                            }
                            else
                            {
                                // A normal next batch of the same order enters as the same formula
                                // in a barrel.
                                bSuccess = UpdateEndQueue();
                                meteringControl = MeteringControl.SameMeasurementInBarrel;
                            }
                        }
                        // The failure flag is reset whichever path was taken.
                        listWorkCommandModels[0].ISFailureBarrel = false;
                    }
                    else if (listWorkCommandModels[0].CurrentBatch >= listWorkCommandModels[0].Batch)  //当前批次大于总批次
                    {
                        // All batches are done. An empty barrel is queued and the command list is
                        // cleared, so the next upload takes the no-command path.
                        meteringControl = MeteringControl.EmptyBarrel;
                        ScaleModel.isEmptyBarrel = true;
                        listWorkCommandModels.Clear();
                    }
                    else  //当前批次大于总批次 异常
                    {
                        meteringControl = MeteringControl.EmptyBarrel;
                        ScaleModel.isEmptyBarrel = true;
                        listWorkCommandModels.Clear();
                    }
                }
      
                // Logs the state chosen for the next weighing.
                string ssss = "下次称量状态:";
                // Only the listed states add a text. Any other value logs just the prefix.
                switch (meteringControl)  //记录 前一次的 计量状态
                {
                    case MeteringControl.MeteringDefault:
                        ssss = ssss + "初始状态";
                        break;
                    case MeteringControl.SameMeasurementInBarrel:
                        ssss = ssss + "相同配方进桶";
                        break;
                    case MeteringControl.DifferentMeasurementInBarrel:
                        ssss = ssss + "不同配方进桶";
                        break;
                    case MeteringControl.EmptyBarrel:
                        ssss = ssss + "进空桶";
                        break;
                    case MeteringControl.SameMeasurement:
                        ssss = ssss + "相同配方不进桶";
                        break;
                    case MeteringControl.MeasurementEnd:
                        ssss = ssss + "计量结束";
                        break;
                    default:
                        break;
                }
				arrLog.Add(ssss);
                // The number of commands left is logged after any Clear above. For example, it is
                // 0 once an order finishes.
                arrLog.Add("配方个数" + listWorkCommandModels.Count);
                arrLog.Add(StationName + "刷新");
                UpdateQueue();  //更新新队列

                // The whole decision log goes to the other readme file in one write. The list is
                // then replaced, so the completion line goes on its own to the PLC log.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LOG_TYPE_OtherReadmeFile);

                arrLog = new ArrayList();
                arrLog.Add("获取上传资料完成");

                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LOG_TYPE_PLCReadmeFile);

                //上传完成数据后  必须要告诉PLC  否则PLC一直不进行搅拌
                Thread UploadDeviceRunT = new Thread(UploadDeviceRun);
                // As a background thread, it does not keep the process alive when the application
                // exits.
                UploadDeviceRunT.IsBackground = true;
                // The handler returns without waiting for UploadDeviceRun to finish.
                UploadDeviceRunT.Start();
            }
            catch (Exception ex)
            {
                // Exceptions that escape the inner handlers are logged to the readme log type, not
                // to the error file used by the inner catch blocks.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LOG_TYPE_ReadmeFile);
            }
        }

        #endregion
    }
}
