/*
 * Processes one completed mixed read from the controller for a station of up to 24 channels spread
 * over up to twelve ScaleIndex entries: each known key's value is converted by Convert16To10,
 * divided by 10 and passed to GetWeighingValue. The head of the shared queue
 * qScaleSchedulingModels is then dequeued as the finished slot. If that slot is weighing and has a
 * work order, its formula lists and alarm list become a WorkOrderCompletionBarcodeModel, which is
 * printed, saved through AddWeighingRecord and, on the order's last batch, used to update the work
 * order. A non-weighing placeholder replaces the removed slot, and the current work command list
 * together with the previous meteringControl value picks the next feed mode before UploadDeviceRun
 * restarts the device upload.
 */
using System.Collections.Generic;
using System.Linq;
using Com = AutoScale.Business.StationUI;

namespace AutoScale.Business.StationUI
{
    public partial class MicroScale_2412 : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Runs when the controller finishes a mixed read. It records every reported channel weight
        /// and takes the head of the scheduling queue as the batch just finished. It then builds,
        /// stores and prints that batch's barcode record, updates the work order on its last batch
        /// and chooses how the next batch is fed. It ends by restarting the device upload.
        /// </summary>
        private void FpUpLoad_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Everything below shares one try. A throw anywhere, for example from Convert16To10 or
            // GetWeighingValue inside the channel loop, ends the callback at that point: later
            // keys are not recorded, no slot is dequeued, no placeholder is enqueued and the feed
            // mode keeps its previous value, while isWeighingData has already been set.
            try
            {
                // This flag is set before the queue is touched, including when the read contains
                // no known keys.
                this.isWeighingData = true;
                // The log buffer is replaced rather than cleared, so this callback gathers its own
                // lines. They are written in one call to the read-data log near the end, after the
                // feed mode is logged, and a throw before then means none of these lines are
                // written by this method.
                this.arrLog = new System.Collections.ArrayList();
                // Each key is handled on its own, in the dictionary's enumeration order, and leads
                // to at most one GetWeighingValue call. Keys other than the 24 listed fall through
                // the switch and are ignored. A key that is absent from the read leaves that
                // channel without a new call, so a partial read records only the channels it
                // carries.
                foreach (string str in pointValue.Keys)
                {
                    // num is reset to 0 for every key, but it is only used inside a matching case,
                    // where it is overwritten before GetWeighingValue sees it.
                    decimal num = new decimal(0);
                    string str2 = str;
                    if (str2 != null)
                    {
                        int num2;
                        switch (str2)
                        {
                            case "DD02300":
                                // Keys come in pairs per scale. Channels 2k-1 and 2k both map to
                                // ScaleIndex[k-1], and the guard requires Count > k-1. For
                                // example, "DD02308" and "DD02310" are channels 5 and 6 on
                                // ScaleIndex[2] and need at least 3 entries. A key whose scale is
                                // not configured is skipped silently.
                                if (ScaleIndex.Count<int>() > 0)
                                {
                                    // The value is read with the same key that is being
                                    // enumerated, so the lookup cannot miss. Convert16To10 yields
                                    // an int, which is turned into text and parsed as a decimal,
                                    // so the division below is decimal arithmetic rather than
                                    // integer division and keeps the tenth.
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    // The raw value is converted by Convert16To10 and divided by
                                    // 10, so a converted value of 1234 is recorded as 123.4. The
                                    // same scaling is used for all 24 keys.
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    // The arguments are the channel number, the ScaleIndex entry
                                    // shared by the pair, a label of NO. plus the two-digit
                                    // channel number, and the scaled weight. Every case below
                                    // follows this pattern with channel, index and label moved on
                                    // together, so changing one channel means changing all three
                                    // consistently.
                                    this.GetWeighingValue(1, ScaleIndex[0], "NO.01", num);
                                }
                                break;

                            case "DD02302":
                                if (ScaleIndex.Count<int>() > 0)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(2, ScaleIndex[0], "NO.02", num);
                                }
                                break;

                            case "DD02304":
                                // From the second pair on, the guard rises by one per pair:
                                // channels 3 and 4 need at least two entries, and channels 23 and
                                // 24 need at least twelve. With a ScaleIndex of three entries,
                                // channels 1 to 6 are recorded and keys for channels 7 to 24 are
                                // skipped.
                                if (ScaleIndex.Count<int>() > 1)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(3, ScaleIndex[1], "NO.03", num);
                                }
                                break;

                            case "DD02306":
                                if (ScaleIndex.Count<int>() > 1)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(4, ScaleIndex[1], "NO.04", num);
                                }
                                break;

                            case "DD02308":
                                if (ScaleIndex.Count<int>() > 2)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(5, ScaleIndex[2], "NO.05", num);
                                }
                                break;

                            case "DD02310":
                                if (ScaleIndex.Count<int>() > 2)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(6, ScaleIndex[2], "NO.06", num);
                                }
                                break;

                            case "DD02312":
                                if (ScaleIndex.Count<int>() > 3)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(7, ScaleIndex[3], "NO.07", num);
                                }
                                break;

                            case "DD02314":
                                if (ScaleIndex.Count<int>() > 3)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(8, ScaleIndex[3], "NO.08", num);
                                }
                                break;

                            case "DD02316":
                                if (ScaleIndex.Count<int>() > 4)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(9, ScaleIndex[4], "NO.09", num);
                                }
                                break;

                            case "DD02318":
                                if (ScaleIndex.Count<int>() > 4)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(10, ScaleIndex[4], "NO.10", num);
                                }
                                break;

                            case "DD02320":
                                if (ScaleIndex.Count<int>() > 5)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(11, ScaleIndex[5], "NO.11", num);
                                }
                                break;

                            case "DD02322":
                                if (ScaleIndex.Count<int>() > 5)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(12, ScaleIndex[5], "NO.12", num);
                                }
                                break;

                            case "DD02324":
                                if (ScaleIndex.Count<int>() > 6)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(13, ScaleIndex[6], "NO.13", num);
                                }
                                break;

                            case "DD02326":
                                if (ScaleIndex.Count<int>() > 6)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(14, ScaleIndex[6], "NO.14", num);
                                }
                                break;

                            case "DD02328":
                                if (ScaleIndex.Count<int>() > 7)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(15, ScaleIndex[7], "NO.15", num);
                                }
                                break;

                            case "DD02330":
                                if (ScaleIndex.Count<int>() > 7)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    // From here the channel number is written as a hex literal:
                                    // 0x10 is 16, 0x11 is 17 and so on up to 0x18 for 24, except
                                    // channel 20, which is written in decimal. The values still
                                    // run 16 to 24 in step with the labels.
                                    this.GetWeighingValue(0x10, ScaleIndex[7], "NO.16", num);
                                }
                                break;

                            case "DD02332":
                                if (ScaleIndex.Count<int>() > 8)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(0x11, ScaleIndex[8], "NO.17", num);
                                }
                                break;

                            case "DD02334":
                                if (ScaleIndex.Count<int>() > 8)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(0x12, ScaleIndex[8], "NO.18", num);
                                }
                                break;

                            case "DD02336":
                                if (ScaleIndex.Count<int>() > 9)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(0x13, ScaleIndex[9], "NO.19", num);
                                }
                                break;

                            case "DD02338":
                                if (ScaleIndex.Count<int>() > 9)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(20, ScaleIndex[9], "NO.20", num);
                                }
                                break;

                            case "DD02340":
                                if (ScaleIndex.Count<int>() > 10)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(0x15, ScaleIndex[10], "NO.21", num);
                                }
                                break;

                            case "DD02342":
                                if (ScaleIndex.Count<int>() > 10)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(0x16, ScaleIndex[10], "NO.22", num);
                                }
                                break;

                            case "DD02344":
                                // The last pair reads ScaleIndex[11], so the 24 channels address
                                // at most twelve entries, and any entry past the twelfth is never
                                // read by this switch.
                                if (ScaleIndex.Count<int>() > 11)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(0x17, ScaleIndex[11], "NO.23", num);
                                }
                                break;

                            case "DD02346":
                                if (ScaleIndex.Count<int>() > 11)
                                {
                                    num2 = global::Common.Function.GetIns().Convert16To10(pointValue[str]);
                                    num = decimal.Parse(num2.ToString()) / 10M;
                                    this.GetWeighingValue(0x18, ScaleIndex[11], "NO.24", num);
                                }
                                break;
                        }
                    }
                }
                // The count is taken before Dequeue, so it includes the slot about to be removed.
                // The placeholder added further down brings the queue back to this same count.
                this.arrLog.Add(StationName + "队列总数：" + qScaleSchedulingModels.Count);
                this.arrLog.Add(StationName + "*************************** ");
                // Dequeue throws on an empty queue. The outer catch then only logs, and no
                // placeholder is enqueued, no next-batch decision is made and UploadDeviceRun is
                // not called.
                PropertyUI.ScaleSchedulingNotify notify = qScaleSchedulingModels.Dequeue();
                // Only a slot whose isWeighing is set is turned into a record. A slot with
                // isWeighing false, such as the placeholders enqueued by this method, skips
                // straight to the queue update and leaves the error-notify list, CorrectBarcode
                // and the work order state untouched for this callback.
                if (notify.isWeighing)
                {
                    // The order and batch are logged before the work-order check below, so a
                    // weighing slot with an empty order still leaves these lines in the log.
                    this.arrLog.Add("WorkCommandID     " + notify.WorkOrderNo);
                    this.arrLog.Add("Batch     " + notify.CurrentBatch);
                    // This dump lists each formula entry's raw WeighingValue, before the division
                    // by 1000 applied when records are built, so a logged 2500 is stored as 2.5 in
                    // the record.
                    if (notify.listFormulaModels != null)
                    {
                        foreach (FormulaModel model2 in notify.listFormulaModels)
                        {
                            FormulaModel model = model2;
                            this.arrLog.Add(model.ChannelNo + "   " + model.WeighingValue);
                        }
                    }
                    if (notify.WorkOrderNo != "")
                    {
                        try
                        {
                            double num3;
                            int num4;
                            // The record is filled in stages: identity fields, then the barcode,
                            // then outside records, then the weighed records with their error
                            // marks, AlarmType and AlarmStation, and only then is it saved.
                            // Printing happens inside the alarm branches, before the save, so a
                            // throw in PrintBarcode skips AddWeighingRecord and the work-order
                            // update for this batch.
                            AutoScale.Model.WorkOrderCompletionBarcodeModel barcodeModel = new AutoScale.Model.WorkOrderCompletionBarcodeModel();
                            // Both lists start empty, so the sums below and AddWeighingRecord get
                            // lists even when the slot carries no formula or outside entries.
                            barcodeModel.listWeighingRecordModels = new List<AutoScale.Model.WeighingRecordModel>();
                            barcodeModel.listOutsideWeighingRecordModels = new List<AutoScale.Model.WeighingRecordModel>();
                            barcodeModel.ProductNo = notify.ProductNo;
                            barcodeModel.WorkOrderNo = notify.WorkOrderNo;
                            barcodeModel.Batch = notify.CurrentBatch;
                            // The barcode source is chosen by settings in a fixed order: MESExist
                            // wins over CreateBarcode, and with neither set the composed form of
                            // work order, machine ID and batch is used. Only the MESExist path
                            // logs a failed lookup, while the CreateBarcode path catches its
                            // exception and falls back without logging.
                            if (AutoScale.Business.Common.SystemClass.SysteSetting.MESExist)
                            {
                                // This value is the fallback barcode: work order, machine ID and
                                // batch padded to four digits. For example, "W1", 2 and batch 7
                                // give "W120007". The service result below replaces it, and if the
                                // service throws, the fallback is kept and the error is logged.
                                barcodeModel.Barcode = notify.WorkOrderNo + AutoScale.Business.Common.SystemClass.SysteSetting.MachineID.ToString() + notify.CurrentBatch.ToString("0000");
                                try
                                {
                                    // Neither the work order nor the batch is passed to this
                                    // GetBarcode call. It receives BU_Code followed by the machine
                                    // ID, and AWS_ followed by the machine ID.
                                    barcodeModel.Barcode = this.b_WeighingRecord.GetBarcode(AutoScale.Business.Common.SystemClass.SysteSetting.BU_Code + AutoScale.Business.Common.SystemClass.SysteSetting.MachineID.ToString(), "AWS_" + AutoScale.Business.Common.SystemClass.SysteSetting.MachineID.ToString());
                                }
                                catch (System.Exception exception)
                                {
                                    global::Common.Log.GetIns().WriteErrorLog(exception, global::Common.Log.LogType.Type20_Business);
                                }
                            }
                            else if (AutoScale.Business.Common.SystemClass.SysteSetting.CreateBarcode)
                            {
                                try
                                {
                                    if (this.barcodePrinter != null)
                                    {
                                        // At this point the record passed to the printer holds
                                        // product, work order and batch, while both record lists
                                        // are still empty and no AlarmType or AlarmStation has
                                        // been set.
                                        barcodeModel.Barcode = this.barcodePrinter.GetBarcode(AutoScale.Business.Common.SystemClass.SysteSetting.BU_Code, barcodeModel);
                                    }
                                    else
                                    {
                                        // When no printer is available, or its GetBarcode throws,
                                        // a fixed barcode is used.
                                        barcodeModel.Barcode = "Test0000001";
                                    }
                                }
                                catch (System.Exception)
                                {
                                    barcodeModel.Barcode = "Test0000001";
                                }
                            }
                            else
                            {
                                // This is the same composed format as the MESExist fallback, so
                                // work order W1, machine ID 2 and batch 12 give W120012.
                                barcodeModel.Barcode = notify.WorkOrderNo + AutoScale.Business.Common.SystemClass.SysteSetting.MachineID.ToString() + notify.CurrentBatch.ToString("0000");
                            }
                            // This default of 0 stays in place when the batch has no formula list.
                            // No label is printed in that case.
                            num3 = 0.0;
                            // Outside records are built before and apart from the alarm checks, so
                            // they are kept in every branch below, including when
                            // listFormulaModels is null and no label is printed.
                            if (notify.listOutsideFormulaModels != null)
                            {
                                foreach (FormulaModel model3 in notify.listOutsideFormulaModels)
                                {
                                    // Outside materials are recorded at their set value, with no
                                    // /1000 scaling and no error mark.
                                    AutoScale.Model.WeighingRecordModel item = new AutoScale.Model.WeighingRecordModel();
                                    FormulaModel model = model3;
                                    item = new AutoScale.Model.WeighingRecordModel();
                                    item.Batch = notify.CurrentBatch;
                                    item.MaterialNo = model.MaterialNo;
                                    item.MaterialName = model.MaterialName;
                                    item.ChannelNo = model.ChannelNo;
                                    item.SetValue = model.SetValue;
                                    item.WeighingValue = model.SetValue;
                                    item.IsError = 0;
                                    item.ChannelNo_Sort = model.ChannelNo_Sort;
                                    barcodeModel.listOutsideWeighingRecordModels.Add(item);
                                }
                            }
                            // From here the alarm list chooses one of four paths: no alarms at
                            // all, at least one alarm of type 2, 3 or 5, or alarms of other types
                            // only. The first and last paths record a normal batch, while the
                            // middle one marks channels, prints an error label and clears
                            // CorrectBarcode.
                            if (notify.listFormulaModels != null)
                            {
                                AutoScale.Model.WeighingRecordModel record2 = new AutoScale.Model.WeighingRecordModel();
                                // A null list and an empty list are treated alike as no alarms.
                                if ((notify.listAlarmInformationModels == null) || (notify.listAlarmInformationModels.Count == 0))
                                {
                                    // The record's AlarmType is set per path: 0 here and in the
                                    // other-types path, 1 when a type-2 alarm is present, 2 for
                                    // type 3, and 0 again for type 5, even though type 5 still
                                    // prints an error label.
                                    barcodeModel.AlarmType = 0;
                                    foreach (FormulaModel model4 in notify.listFormulaModels)
                                    {
                                        // A channel weighed as zero or below is left out of the
                                        // record, so only channels that received weight are saved
                                        // and summed. A batch with no positive weight saves an
                                        // empty list and prints a total of 0 plus any outside set
                                        // values.
                                        if (model4.WeighingValue > 0M)
                                        {
                                            AutoScale.Model.WeighingRecordModel item = new AutoScale.Model.WeighingRecordModel();
                                            FormulaModel model = model4;
                                            item = new AutoScale.Model.WeighingRecordModel();
                                            item.Batch = notify.CurrentBatch;
                                            item.MaterialNo = model.MaterialNo;
                                            item.MaterialName = model.MaterialName;
                                            item.ChannelNo = model.ChannelNo;
                                            item.SetValue = model.SetValue;
                                            // Weights are stored divided by 1000, so 2500 becomes
                                            // 2.5. The total at the printing step multiplies by
                                            // 1000 again to get back to the raw unit.
                                            item.WeighingValue = model.WeighingValue / 1000M;
                                            item.IsError = 0;
                                            item.ChannelNo_Sort = model.ChannelNo_Sort;
                                            barcodeModel.listWeighingRecordModels.Add(item);
                                        }
                                    }
                                    // CorrectBarcode is set before printing, so it already holds
                                    // this barcode even if PrintBarcode throws afterwards.
                                    Common.SystemClass.RealTimeValue_2412.RealTimeWeighing.CorrectBarcode = barcodeModel.Barcode;
                                    // Without alarms, the printed total is the sum of the recorded
                                    // measured weights times 1000. The outside set values are added
                                    // times 1000 as well, as in the path further down that handles
                                    // non-matching alarms.
                                    num3 = (double)((barcodeModel.listWeighingRecordModels == null) ? 0M : (barcodeModel.listWeighingRecordModels.Sum<AutoScale.Model.WeighingRecordModel>(w => w.WeighingValue) * 1000M)) + (double)((barcodeModel.listOutsideWeighingRecordModels.Count > 0) ? barcodeModel.listOutsideWeighingRecordModels.Sum<AutoScale.Model.WeighingRecordModel>(st => st.SetValue) * 1000M : 0M);
                                    // For example, records of 2.5 and 1.25 with one outside
                                    // SetValue of 0.5 give 3750 plus 500, so 4250 is printed.
                                    // Without a printer no label is produced, but the record is
                                    // still saved below.
                                    if (this.barcodePrinter != null)
                                    {
                                        // PrintBarcode gets the batch as text, the computed total
                                        // and the whole record, which by now holds the final
                                        // barcode and both record lists.
                                        this.barcodePrinter.PrintBarcode(barcodeModel.WorkOrderNo, notify.CurrentBatch.ToString(), barcodeModel.ProductNo, num3, barcodeModel.Barcode, barcodeModel);
                                    }
                                }
                                else if (notify.listAlarmInformationModels.Where<Com.AlarmInformationModel>(at => (at.AlarmType == 2) || (at.AlarmType == 3) || (at.AlarmType == 5)).Count<Com.AlarmInformationModel>() > 0)
                                {
                                    // num4 starts at 0 and is overwritten with the ChannelNo_Sort
                                    // of the first matching alarm in whichever sub-branch runs.
                                    num4 = 0;
                                    // The sub-branches are tried in priority order, with type 2
                                    // before 3 and 3 before 5. When a batch reports several kinds,
                                    // only the highest-priority kind decides how channels are
                                    // marked.
                                    if (notify.listAlarmInformationModels.Where<Com.AlarmInformationModel>(at => at.AlarmType == 2).Count<Com.AlarmInformationModel>() > 0)
                                    {
                                        barcodeModel.AlarmType = 1;
                                        // When several type-2 alarms exist, only the first in list
                                        // order sets num4, and the others do not change the
                                        // marking.
                                        num4 = notify.listAlarmInformationModels.Where<Com.AlarmInformationModel>(at => at.AlarmType == 2).FirstOrDefault<Com.AlarmInformationModel>().ChannelNo_Sort;
                                        foreach (FormulaModel model5 in notify.listFormulaModels)
                                        {
                                            // In the alarm branches every channel with a positive
                                            // SetValue is recorded, even one weighed as zero. In
                                            // the no-alarm branches only channels with a positive
                                            // measured weight are kept.
                                            if (model5.SetValue > 0M)
                                            {
                                                AutoScale.Model.WeighingRecordModel item = new AutoScale.Model.WeighingRecordModel();
                                                FormulaModel model = model5;
                                                item = new AutoScale.Model.WeighingRecordModel();
                                                item.Batch = notify.CurrentBatch;
                                                item.MaterialNo = model.MaterialNo;
                                                item.MaterialName = model.MaterialName;
                                                item.ChannelNo = model.ChannelNo;
                                                item.ChannelNo_Sort = model.ChannelNo_Sort;
                                                item.SetValue = model.SetValue;
                                                // This branch handles AlarmType 2, where num4 is the
                                                // sort of the first type-2 alarm. With num4 = 5:
                                                // sorts 6 and above are filled with their SetValue
                                                // and marked error 2, sort 5 keeps its measured
                                                // weight and is marked error 1, and sorts 1 to 4 are
                                                // normal.
                                                if (model.ChannelNo_Sort > num4)
                                                {
                                                    item.WeighingValue = model.SetValue;
                                                    item.IsError = 2;
                                                    item.PrintError = 2;
                                                }
                                                else if (model.ChannelNo_Sort == num4)
                                                {
                                                    item.WeighingValue = model.WeighingValue / 1000M;
                                                    item.IsError = 1;
                                                    item.PrintError = 1;
                                                }
                                                else
                                                {
                                                    item.WeighingValue = model.WeighingValue / 1000M;
                                                    item.IsError = 0;
                                                    item.PrintError = 0;
                                                }
                                                barcodeModel.listWeighingRecordModels.Add(item);
                                            }
                                        }
                                        // The error-notify list is capped at 3 entries, and the
                                        // oldest is removed before each add.
                                        if (Common.SystemClass.RealTimeValue_2412.listWeighingErrorNotifys.Count >= 3)
                                        {
                                            Common.SystemClass.RealTimeValue_2412.listWeighingErrorNotifys.RemoveAt(0);
                                        }
                                        // Only ErrorBarcode is set on the new entry. Each error
                                        // branch adds one entry per batch, so between clears the
                                        // list keeps the barcodes of the last three batches that
                                        // took an error path, oldest first.
                                        Common.SystemClass.RealTimeValue_2412.listWeighingErrorNotifys.Add(new AutoScale.Business.PropertyUI.WeighingErrorNotify { 
                                            ErrorBarcode = barcodeModel.Barcode
                                        });
                                        // With alarms, the printed total is the set values of the
                                        // recorded channels times 1000, plus the outside set
                                        // values times 1000. Outside records keep their SetValue as
                                        // is and never pass through the /1000 step.
                                        num3 = (double)((barcodeModel.listWeighingRecordModels == null) ? 0M : (barcodeModel.listWeighingRecordModels.Sum<AutoScale.Model.WeighingRecordModel>(w => w.SetValue) * 1000M)) + (double)((barcodeModel.listOutsideWeighingRecordModels.Count > 0) ? barcodeModel.listOutsideWeighingRecordModels.Sum<AutoScale.Model.WeighingRecordModel>(st => st.SetValue) * 1000M : 0M);
                                        // For type 2, AlarmStation holds only the alarmed sort,
                                        // for example "[5]".
                                        barcodeModel.AlarmStation = string.Format("[{0}]", num4);
                                        if (this.barcodePrinter != null)
                                        {
                                            // In each error branch the normal label is printed
                                            // first and the error label second, both from the same
                                            // record. Without a printer neither is printed, but
                                            // the record is still saved.
                                            this.barcodePrinter.PrintBarcode(barcodeModel.WorkOrderNo, notify.CurrentBatch.ToString(), barcodeModel.ProductNo, num3, barcodeModel.Barcode, barcodeModel);
                                            this.barcodePrinter.PrintErrorBarcode(barcodeModel);
                                        }
                                    }
                                    else if (notify.listAlarmInformationModels.Where<Com.AlarmInformationModel>(at => at.AlarmType == 3).Count<Com.AlarmInformationModel>() > 0)
                                    {
                                        barcodeModel.AlarmType = 2;
                                        // For type 3 the alarm's sort is on a coarser scale than
                                        // the channel sorts: channel sort 2*num4-2 is the flagged
                                        // one, so num4 = 4 points at sort 6.
                                        num4 = notify.listAlarmInformationModels.Where<Com.AlarmInformationModel>(at => at.AlarmType == 3).FirstOrDefault<Com.AlarmInformationModel>().ChannelNo_Sort;
                                        // Do not drop the descending order. The check for an
                                        // existing PrintError = 1 relies on higher sorts having
                                        // been added to the list first.
                                        foreach (FormulaModel model6 in from cns in notify.listFormulaModels
                                            orderby cns.ChannelNo_Sort descending
                                            select cns)
                                        {
                                            if (model6.SetValue > 0M)
                                            {
                                                AutoScale.Model.WeighingRecordModel item = new AutoScale.Model.WeighingRecordModel();
                                                FormulaModel model = model6;
                                                item = new AutoScale.Model.WeighingRecordModel();
                                                item.Batch = notify.CurrentBatch;
                                                item.MaterialNo = model.MaterialNo;
                                                item.MaterialName = model.MaterialName;
                                                item.ChannelNo = model.ChannelNo;
                                                item.ChannelNo_Sort = model.ChannelNo_Sort;
                                                item.SetValue = model.SetValue;
                                                // With num4 = 4 the cut points are 6 and 4. Sorts 7
                                                // and up are filled with SetValue and error 2, sort
                                                // 6 is error 1, sorts 4 and below are normal, and
                                                // sort 5 falls through to the last two cases.
                                                if (model.ChannelNo_Sort > ((2 * num4) - 2))
                                                {
                                                    item.WeighingValue = model.SetValue;
                                                    item.IsError = 2;
                                                    item.PrintError = 2;
                                                }
                                                else if (model.ChannelNo_Sort <= ((2 * num4) - 4))
                                                {
                                                    item.WeighingValue = model.WeighingValue / 1000M;
                                                    item.IsError = 0;
                                                    item.PrintError = 0;
                                                }
                                                else if (model.ChannelNo_Sort == ((2 * num4) - 2))
                                                {
                                                    item.WeighingValue = model.WeighingValue / 1000M;
                                                    item.IsError = 1;
                                                    item.PrintError = 1;
                                                    // With num4 = 4 this appends "[5][6]": the flagged
                                                    // channel and the one below it.
                                                    barcodeModel.AlarmStation = barcodeModel.AlarmStation + string.Format("[{0}][{1}]", model.ChannelNo_Sort - 1, model.ChannelNo_Sort);
                                                }
                                                else if (barcodeModel.listWeighingRecordModels.Where<AutoScale.Model.WeighingRecordModel>(pe => pe.PrintError == 1).Count<AutoScale.Model.WeighingRecordModel>() > 0)
                                                {
                                                    // In that example sort 5 lands here when sort 6 was
                                                    // already recorded with PrintError 1. Only one
                                                    // channel of the pair is then flagged, and
                                                    // AlarmStation is not extended again.
                                                    item.WeighingValue = model.WeighingValue / 1000M;
                                                    item.IsError = 0;
                                                    item.PrintError = 0;
                                                }
                                                else
                                                {
                                                    // If sort 6 had no positive SetValue and was
                                                    // skipped, sort 5 is flagged here instead and
                                                    // appends this sort and the next, so AlarmStation
                                                    // still reads [5][6]. Unlike the type-2 branch,
                                                    // which assigns AlarmStation, this branch appends to
                                                    // it.
                                                    item.WeighingValue = model.WeighingValue / 1000M;
                                                    item.IsError = 1;
                                                    item.PrintError = 1;
                                                    barcodeModel.AlarmStation = barcodeModel.AlarmStation + string.Format("[{0}][{1}]", model.ChannelNo_Sort, model.ChannelNo_Sort + 1);
                                                }
                                                barcodeModel.listWeighingRecordModels.Add(item);
                                            }
                                        }
                                        if (Common.SystemClass.RealTimeValue_2412.listWeighingErrorNotifys.Count >= 3)
                                        {
                                            Common.SystemClass.RealTimeValue_2412.listWeighingErrorNotifys.RemoveAt(0);
                                        }
                                        Common.SystemClass.RealTimeValue_2412.listWeighingErrorNotifys.Add(new AutoScale.Business.PropertyUI.WeighingErrorNotify { 
                                            ErrorBarcode = barcodeModel.Barcode
                                        });
                                        // For example, recorded set values of 3 and 2 with no
                                        // outside records give 5000, whatever was actually weighed
                                        // on the filled or flagged channels.
                                        num3 = (double)((barcodeModel.listWeighingRecordModels == null) ? 0M : (barcodeModel.listWeighingRecordModels.Sum<AutoScale.Model.WeighingRecordModel>(w => w.SetValue) * 1000M)) + (double)((barcodeModel.listOutsideWeighingRecordModels.Count > 0) ? barcodeModel.listOutsideWeighingRecordModels.Sum<AutoScale.Model.WeighingRecordModel>(st => st.SetValue) * 1000M : 0M);
                                        if (this.barcodePrinter != null)
                                        {
                                            this.barcodePrinter.PrintBarcode(barcodeModel.WorkOrderNo, notify.CurrentBatch.ToString(), barcodeModel.ProductNo, num3, barcodeModel.Barcode, barcodeModel);
                                            this.barcodePrinter.PrintErrorBarcode(barcodeModel);
                                        }
                                    }
                                    else
                                    {
                                        // Type 5 leaves the record's AlarmType at 0 while still
                                        // marking channels and printing an error label.
                                        barcodeModel.AlarmType = 0;
                                        // FirstOrDefault cannot return null here. The enclosing
                                        // test guarantees an alarm of type 2, 3 or 5 exists, and
                                        // the two earlier branches ruled out types 2 and 3.
                                        num4 = notify.listAlarmInformationModels.Where<Com.AlarmInformationModel>(at => at.AlarmType == 5).FirstOrDefault<Com.AlarmInformationModel>().ChannelNo_Sort;
                                        foreach (FormulaModel model7 in notify.listFormulaModels)
                                        {
                                            if (model7.SetValue > 0M)
                                            {
                                                AutoScale.Model.WeighingRecordModel item = new AutoScale.Model.WeighingRecordModel();
                                                FormulaModel model = model7;
                                                item = new AutoScale.Model.WeighingRecordModel();
                                                item.Batch = notify.CurrentBatch;
                                                item.MaterialNo = model.MaterialNo;
                                                item.MaterialName = model.MaterialName;
                                                item.ChannelNo = model.ChannelNo;
                                                item.ChannelNo_Sort = model.ChannelNo_Sort;
                                                item.SetValue = model.SetValue;
                                                // This branch handles AlarmType 5. Sorts from
                                                // 2*num4-1 upward take their SetValue and error 2,
                                                // and lower sorts are normal. With num4 = 3, sorts 5
                                                // and up are filled.
                                                if (model.ChannelNo_Sort >= ((2 * num4) - 1))
                                                {
                                                    item.WeighingValue = model.SetValue;
                                                    item.IsError = 2;
                                                    item.PrintError = 2;
                                                }
                                                else
                                                {
                                                    item.WeighingValue = model.WeighingValue / 1000M;
                                                    item.IsError = 0;
                                                    item.PrintError = 0;
                                                }
                                                barcodeModel.listWeighingRecordModels.Add(item);
                                            }
                                        }
                                        if (Common.SystemClass.RealTimeValue_2412.listWeighingErrorNotifys.Count >= 3)
                                        {
                                            Common.SystemClass.RealTimeValue_2412.listWeighingErrorNotifys.RemoveAt(0);
                                        }
                                        Common.SystemClass.RealTimeValue_2412.listWeighingErrorNotifys.Add(new AutoScale.Business.PropertyUI.WeighingErrorNotify { 
                                            ErrorBarcode = barcodeModel.Barcode
                                        });
                                        num3 = (double)((barcodeModel.listWeighingRecordModels == null) ? 0M : (barcodeModel.listWeighingRecordModels.Sum<AutoScale.Model.WeighingRecordModel>(w => w.SetValue) * 1000M)) + (double)((barcodeModel.listOutsideWeighingRecordModels.Count > 0) ? barcodeModel.listOutsideWeighingRecordModels.Sum<AutoScale.Model.WeighingRecordModel>(st => st.SetValue) * 1000M : 0M);
                                        if (this.barcodePrinter != null)
                                        {
                                            // This branch writes no AlarmStation, unlike the
                                            // type-2 and type-3 branches, so the error label is
                                            // printed without one set here.
                                            this.barcodePrinter.PrintBarcode(barcodeModel.WorkOrderNo, notify.CurrentBatch.ToString(), barcodeModel.ProductNo, num3, barcodeModel.Barcode, barcodeModel);
                                            this.barcodePrinter.PrintErrorBarcode(barcodeModel);
                                        }
                                    }
                                    // After any error label the shared correct barcode is cleared.
                                    // Only error-free batches set it.
                                    Common.SystemClass.RealTimeValue_2412.RealTimeWeighing.CorrectBarcode = "";
                                }
                                else
                                {
                                    // This path is reached when alarms exist but none is of type
                                    // 2, 3 or 5, so the batch is recorded as normal.
                                    barcodeModel.AlarmType = 0;
                                    // This path follows the no-alarm rules: only positive measured
                                    // weights are recorded, the batch becomes the CorrectBarcode
                                    // and only the normal label is printed.
                                    foreach (FormulaModel model8 in notify.listFormulaModels)
                                    {
                                        if (model8.WeighingValue > 0M)
                                        {
                                            AutoScale.Model.WeighingRecordModel item = new AutoScale.Model.WeighingRecordModel();
                                            FormulaModel model = model8;
                                            item = new AutoScale.Model.WeighingRecordModel();
                                            item.Batch = notify.CurrentBatch;
                                            item.MaterialNo = model.MaterialNo;
                                            item.MaterialName = model.MaterialName;
                                            item.ChannelNo = model.ChannelNo;
                                            item.SetValue = model.SetValue;
                                            item.WeighingValue = model.WeighingValue / 1000M;
                                            item.IsError = 0;
                                            item.ChannelNo_Sort = model.ChannelNo_Sort;
                                            barcodeModel.listWeighingRecordModels.Add(item);
                                        }
                                    }
                                    Common.SystemClass.RealTimeValue_2412.RealTimeWeighing.CorrectBarcode = barcodeModel.Barcode;
                                    // In this path the outside set values are added to the total
                                    // as well, times 1000.
                                    num3 = (double)((barcodeModel.listWeighingRecordModels == null) ? 0M : (barcodeModel.listWeighingRecordModels.Sum<AutoScale.Model.WeighingRecordModel>(w => w.WeighingValue) * 1000M)) + (double)((barcodeModel.listOutsideWeighingRecordModels.Count > 0) ? barcodeModel.listOutsideWeighingRecordModels.Sum<AutoScale.Model.WeighingRecordModel>(st => st.SetValue) * 1000M : 0M);
                                    if (this.barcodePrinter != null)
                                    {
                                        this.barcodePrinter.PrintBarcode(barcodeModel.WorkOrderNo, notify.CurrentBatch.ToString(), barcodeModel.ProductNo, num3, barcodeModel.Barcode, barcodeModel);
                                    }
                                }
                            }
                            // The record is saved even when the formula list is null, in which
                            // case it has empty lists and no label is printed.
                            this.AddWeighingRecord(barcodeModel);
                            // The work order's state is updated only once the finished batch is
                            // the order's last batch. The state passed depends on isComplete, and
                            // the bucket-stock call is made only when the order is complete.
                            if (notify.Batch == notify.CurrentBatch)
                            {
                                // For an order with Batch = 5, slots for batches 1 to 4 skip this,
                                // and only the slot whose CurrentBatch is 5 updates the state.
                                bool flag = this.b_WorkOrder.UpdateWorkOrderState(notify.WorkOrderNo, notify.isComplete ? 3 : 1);
                                if (notify.isComplete)
                                {
                                    this.b_WorkOrder.BucketStockWorkOrder(notify.WorkOrderNo, 1);
                                }
                            }
                        }
                        catch (System.Exception exception3)
                        {
                            // A failure while building, saving or printing is logged here. The
                            // scheduling steps below still run, so the line keeps moving.
                            global::Common.Log.GetIns().WriteErrorLog(exception3, global::Common.Log.LogType.Type20_Business);
                        }
                    }
                    else
                    {
                        // A finished slot with no work order clears the error-notify list.
                        Common.SystemClass.RealTimeValue_2412.listWeighingErrorNotifys.Clear();
                    }
                }
                this.arrLog.Add(StationName + "*************************** ");
                this.arrLog.Add(StationName + "刷新");
                // UpdateQueue runs twice per callback: here, after the finished slot is removed,
                // and again at the end once the next feed mode is settled.
                UpdateQueue();
                // A fresh, non-weighing placeholder is enqueued for every slot dequeued above, so
                // the queue length stays the same from batch to batch.
                this.ScaleModel = new AutoScale.Business.PropertyUI.ScaleSchedulingNotify();
                // The placeholder goes in with isWeighing false, so when it later reaches the head
                // of the queue the record-building block skips it. The branches below may set
                // isEmptyBarrel on ScaleModel after this Enqueue call.
                this.ScaleModel.isWeighing = false;
                this.ScaleModel.listFormulaModels = new List<FormulaModel>();
                this.ScaleModel.listOutsideFormulaModels = new List<FormulaModel>();
                qScaleSchedulingModels.Enqueue(this.ScaleModel);
                this.UpdateEndEmptyQueue();
                bool flag2 = false;
                // From here the code chooses how the next batch is fed, based on the current work
                // command and the previous feed mode.
                if ((listWorkCommandModels == null) || (listWorkCommandModels.Count == 0))
                {
                    // With no command, a new formula is fetched only if the previous mode was
                    // EmptyBarrel or SameMeasurement. Any other previous mode first sends an empty
                    // barrel, and if the next callback still finds no command, it sees EmptyBarrel
                    // and enters this branch.
                    if ((meteringControl == MeteringControl.EmptyBarrel) || (meteringControl == MeteringControl.SameMeasurement))
                    {
                        bool flag3 = false;
                        if (AutoScale.Business.Common.SystemClass.SysteSetting.ContinuousProduction)
                        {
                            // A new formula is fetched only when continuous production is enabled.
                            // Otherwise the line drains.
                            flag3 = this.GetFormulaDetail();
                        }
                        // listWorkCommandModels[0] is read right after this test, so a true result
                        // from GetFormulaDetail must leave at least one command in the list.
                        if (flag3)
                        {
                            // When IsJump is set and the fetched order is still queued or was just
                            // finished, the command is dropped and weighing continues without
                            // feeding.
                            if (listWorkCommandModels[0].IsJump)
                            {
                                if (qScaleSchedulingModels.Where<PropertyUI.ScaleSchedulingNotify>(won => won.WorkOrderNo == listWorkCommandModels[0].WorkOrderNo).Count<PropertyUI.ScaleSchedulingNotify>() > 0)
                                {
                                    listWorkCommandModels.Clear();
                                    meteringControl = MeteringControl.SameMeasurement;
                                }
                                else if (notify.WorkOrderNo == listWorkCommandModels[0].WorkOrderNo)
                                {
                                    listWorkCommandModels.Clear();
                                    meteringControl = MeteringControl.SameMeasurement;
                                }
                                else
                                {
                                    // A fetched order that is found neither in the queue nor in
                                    // the finished slot is fed as a different-formula barrel.
                                    flag2 = this.UpdateEndQueue();
                                    meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                                }
                            }
                            else
                            {
                                // Without IsJump the fetched command is fed straight away, even if
                                // the same order still has slots in the queue.
                                flag2 = this.UpdateEndQueue();
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                            }
                        }
                        else if (qScaleSchedulingModels.Where<PropertyUI.ScaleSchedulingNotify>(w => w.isWeighing || w.isEmptyBarrel).Count<PropertyUI.ScaleSchedulingNotify>() == 0)
                        {
                            // Nothing in the queue is weighing or waiting on an empty barrel, so
                            // the line stops: WriteSysteReady gets "0", the state machine goes to
                            // IDLE and the mode becomes MeasurementEnd. A later callback with no
                            // command then finds MeasurementEnd and sends an empty barrel.
                            this.WriteSysteReady("0");
                            // Dispatcher.Invoke runs the assignment on btnStart's dispatcher
                            // thread and waits for it, so MState is IDLE before the mode is
                            // changed.
                            this.btnStart.Dispatcher.Invoke(new System.Action(() => this.MState = StateMachine.IDLE), new object[0]);
                            meteringControl = MeteringControl.MeasurementEnd;
                        }
                        else
                        {
                            // While slots are still weighing or an empty barrel is pending, the
                            // mode stays SameMeasurement, so the next callback with no command
                            // tries the formula fetch again.
                            meteringControl = MeteringControl.SameMeasurement;
                        }
                    }
                    else
                    {
                        meteringControl = MeteringControl.EmptyBarrel;
                        this.ScaleModel.isEmptyBarrel = true;
                    }
                }
                else if (listWorkCommandModels[0].CurrentBatch < listWorkCommandModels[0].Batch)
                {
                    // The batch counter is advanced before the feed mode is chosen, so the mode
                    // applies to the batch being started.
                    listWorkCommandModels[0].CurrentBatch++;
                    // When UpdateFormula is set, UpdateFormulaDetail runs for this order. On
                    // success the barrel is fed as a different formula, and on failure an empty
                    // barrel is sent and UpdateEndQueue is not called.
                    if (listWorkCommandModels[0].UpdateFormula)
                    {
                        flag2 = this.UpdateFormulaDetail(listWorkCommandModels[0].WorkOrderNo);
                        if (flag2)
                        {
                            flag2 = this.UpdateEndQueue();
                            meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                        }
                        else
                        {
                            meteringControl = MeteringControl.EmptyBarrel;
                            this.ScaleModel.isEmptyBarrel = true;
                        }
                    }
                    else if (listWorkCommandModels[0].ISFailureBarrel && (meteringControl == MeteringControl.DifferentMeasurementInBarrel))
                    {
                        // A retry is taken only if the previous mode was also
                        // DifferentMeasurementInBarrel. The barrel is then fed again in that same
                        // mode, and the retry is logged.
                        this.arrLog.Add("进桶失败重新进桶");
                        flag2 = this.UpdateEndQueue();
                        meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                    }
                    else
                    {
                        // For Batch = 3 and CurrentBatch = 1, this callback raises it to 2 and
                        // feeds the same formula, and the next raises it to 3. The one after that
                        // finds 3 >= 3, sends an empty barrel and clears the command.
                        flag2 = this.UpdateEndQueue();
                        meteringControl = MeteringControl.SameMeasurementInBarrel;
                    }
                    // The failure flag is cleared once it has been used, so one failure causes at
                    // most one retry.
                    listWorkCommandModels[0].ISFailureBarrel = false;
                }
                else if (listWorkCommandModels[0].CurrentBatch >= listWorkCommandModels[0].Batch)
                {
                    // Once the last batch is reached, an empty barrel is sent and the command is
                    // dropped.
                    meteringControl = MeteringControl.EmptyBarrel;
                    this.ScaleModel.isEmptyBarrel = true;
                    listWorkCommandModels.Clear();
                }
                else
                {
                    meteringControl = MeteringControl.EmptyBarrel;
                    this.ScaleModel.isEmptyBarrel = true;
                    listWorkCommandModels.Clear();
                }
                // Each mode is logged with its own label, and a value with no case here leaves
                // only the prefix.
                string stateLog = "下次称量状态:";
                switch (meteringControl)
                {
                    case MeteringControl.MeteringDefault:
                        stateLog = stateLog + "初始状态";
                        break;

                    case MeteringControl.SameMeasurementInBarrel:
                        stateLog = stateLog + "相同配方进桶";
                        break;

                    case MeteringControl.DifferentMeasurementInBarrel:
                        stateLog = stateLog + "不同配方进桶";
                        break;

                    case MeteringControl.EmptyBarrel:
                        stateLog = stateLog + "进空桶";
                        break;

                    case MeteringControl.SameMeasurement:
                        stateLog = stateLog + "相同配方不进桶";
                        break;

                    case MeteringControl.MeasurementEnd:
                        stateLog = stateLog + "计量结束";
                        break;
                }
                this.arrLog.Add(stateLog);
                // The count is logged after any Clear above, so 0 means no command remains for the
                // next batch.
                this.arrLog.Add("配方个数" + listWorkCommandModels.Count);
                this.arrLog.Add(StationName + "刷新");
                UpdateQueue();
                // The collected log is written once per callback, after which the buffer is
                // replaced.
                global::Common.Log.GetIns().WriteReadmeLog(this.arrLog, global::Common.Log.LogType.Type30_ReadData);
                this.arrLog = new System.Collections.ArrayList();
                this.arrLog.Add("获取上传资料完成");
                // A second, one-line buffer is written to the third-party log type once the read
                // has been handled.
                global::Common.Log.GetIns().WriteReadmeLog(this.arrLog, global::Common.Log.LogType.Type50_SendDataToThirdParty);
                // The device upload restarts last, after the queue and the feed mode are settled.
                this.UploadDeviceRun();
            }
            catch (System.Exception exception4)
            {
                // Any failure not caught inside, including an empty queue at Dequeue, is only
                // logged, and the upload is not restarted.
                global::Common.Log.GetIns().WriteErrorLog(exception4, global::Common.Log.LogType.Type10_ExceptionMessage);
            }
        }
    }
}
