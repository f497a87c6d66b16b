/*
 * Turns one combined read of the scale registers into per-scale weights, then closes the oldest
 * slot of qScaleSchedulingModels and decides what the next batch does. A closed slot that was
 * weighing a real work order becomes a WorkOrderCompletionBarcodeModel with a barcode, one record
 * per channel chosen by the alarms raised, a label total, an optional print and a hand-off to
 * AddWeighingRecord or AutoSacleBatchComplete. A fresh idle slot is then queued, and
 * meteringControl is set from listWorkCommandModels together with the previous metering state. The
 * handler shares arrLog, ScaleModel, meteringControl, isOutsideWeighing and the cached values in
 * SystemClass.RealTimeValueMS with the rest of the class. It ends with UploadDeviceRun, after both
 * queue refreshes.
 */
using AutoScale.BarcodePrint;
using AutoScale.BLL.Forms;
using AutoScale.Business.Common;
using AutoScale.Model;
using Common;
using AutoScale.Business.PropertyUI;
using System;
using OnLineManualScaleType = AutoScale.Business.StationUI.OnLineManual.MicroScale_2412PCMS.OnLineManualScaleType;
using SystemClass = AutoScale.Business.Common.SystemClass;
using System.Collections;
using System.Linq;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Data;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScalePCMS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScalePCMS : UserControl
    {
        /// <summary>
        /// 微磅均采称重读取窗口
        /// 采用PCMS实现
        /// 
        /// 采用集中读取，进一步提高效率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpUpLoad_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Handles one combined read of all twenty scale points, then closes the batch at the
            // head of the queue and decides what the next batch does. Any exception anywhere here
            // is logged and swallowed, so a failed pass leaves the queue and the metering state
            // wherever the failure happened.
            try
            {
                // tempValue carries one scale's converted reading from the conversion lines to
                // GetWeighingValue. It is declared outside the loop and reused for every key.
                decimal tempValue = 0;
                //用来判断是否处理其他批次没完成的情况
                isWeighingData = true;
                // A new buffer is started for this pass, and its lines are written to the trace
                // log near the end. Most printing branches below call Clear before writing their
                // main-log line, so on those paths the lines gathered up to that point never reach
                // the trace log.
                arrLog = new ArrayList();
                // Each pair of consecutive registers feeds one ScaleIndex entry. Keys DD02300 and
                // DD02302 both go to ScaleIndex[0], DD02304 and DD02306 to ScaleIndex[1], and so
                // on up to ScaleIndex[9]. A pair is skipped when ScaleIndex has too few entries,
                // so a station with three entries only reports scales 1 to 6.
                foreach (string str in pointValue.Keys)
                {
                    // Every case that uses tempValue overwrites it first, so a key that is skipped
                    // or unknown sends nothing to GetWeighingValue.
                    tempValue = 0;
                    // Unknown keys fall through without effect. The first argument is the scale
                    // number 1 to 20, and the label "NO.xx" matches it.
                    switch (str)
                    {
                        // Keys are visited in the dictionary's enumeration order, not in scale
                        // order, so GetWeighingValue may be called for scale 5 before scale 1. A
                        // register that is missing from pointValue leaves that scale without an
                        // update for this pass.
                        case "DD02300":
                            // This guard is the only range check before indexing ScaleIndex. Each
                            // case checks only for the one entry its pair needs.
                            if (ScaleIndex.Count() > 0)
                            {
                                // The register value is read as hexadecimal and scaled by one
                                // decimal place. For example, a reading of "1F4" gives 500, then
                                // 50.0.
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                // Going through ToString and decimal.Parse keeps the value in
                                // decimal form before the division by 10. This parse depends on
                                // the current culture's number format.
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                // Scales 1 and 2 both pass ScaleIndex[0], so GetWeighingValue
                                // receives the same entry twice in one pass and tells the two
                                // scales apart only by the number and the label.
                                GetWeighingValue(1, ScaleIndex[0], "NO.01", tempValue);
                            }
                            break;
                        case "DD02302":
                            if (ScaleIndex.Count() > 0)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                // This second scale of the first pair uses the same guard as
                                // DD02300, so the two scales of a pair are either both reported or
                                // both skipped.
                                GetWeighingValue(2, ScaleIndex[0], "NO.02", tempValue);
                            }
                            break;
                        case "DD02304":
                            if (ScaleIndex.Count() > 1)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                // The second pair starts here. ScaleIndex[1] needs at least two
                                // entries, hence Count() > 1. In general, pair n uses
                                // ScaleIndex[n-1] with the guard Count() > n-1.
                                GetWeighingValue(3, ScaleIndex[1], "NO.03", tempValue);
                            }
                            break;
                        case "DD02306":
                            if (ScaleIndex.Count() > 1)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(4, ScaleIndex[1], "NO.04", tempValue);
                            }
                            break;
                        case "DD02308":
                            if (ScaleIndex.Count() > 2)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(5, ScaleIndex[2], "NO.05", tempValue);
                            }
                            break;
                        case "DD02310":
                            if (ScaleIndex.Count() > 2)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(6, ScaleIndex[2], "NO.06", tempValue);
                            }
                            break;
                        case "DD02312":
                            if (ScaleIndex.Count() > 3)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(7, ScaleIndex[3], "NO.07", tempValue);
                            }
                            break;
                        case "DD02314":
                            if (ScaleIndex.Count() > 3)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(8, ScaleIndex[3], "NO.08", tempValue);
                            }
                            break;
                        case "DD02316":
                            if (ScaleIndex.Count() > 4)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                // As a worked example, scale 9 is DD02316: (2316 - 2300) / 2 = 8
                                // is the zero-based scale, and 8 / 2 = 4 selects ScaleIndex[4].
                                GetWeighingValue(9, ScaleIndex[4], "NO.09", tempValue);
                            }
                            break;
                        case "DD02318":
                            if (ScaleIndex.Count() > 4)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(10, ScaleIndex[4], "NO.10", tempValue);
                            }
                            break;
                        case "DD02320":
                            if (ScaleIndex.Count() > 5)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(11, ScaleIndex[5], "NO.11", tempValue);
                            }
                            break;
                        case "DD02322":
                            if (ScaleIndex.Count() > 5)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(12, ScaleIndex[5], "NO.12", tempValue);
                            }
                            break;
                        case "DD02324":
                            if (ScaleIndex.Count() > 6)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(13, ScaleIndex[6], "NO.13", tempValue);
                            }
                            break;
                        case "DD02326":
                            if (ScaleIndex.Count() > 6)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(14, ScaleIndex[6], "NO.14", tempValue);
                            }
                            break;
                        case "DD02328":
                            if (ScaleIndex.Count() > 7)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(15, ScaleIndex[7], "NO.15", tempValue);
                            }
                            break;
                        case "DD02330":
                            if (ScaleIndex.Count() > 7)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(16, ScaleIndex[7], "NO.16", tempValue);
                            }
                            break;
                        case "DD02332":
                            if (ScaleIndex.Count() > 8)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(17, ScaleIndex[8], "NO.17", tempValue);
                            }
                            break;
                        case "DD02334":
                            if (ScaleIndex.Count() > 8)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(18, ScaleIndex[8], "NO.18", tempValue);
                            }
                            break;
                        case "DD02336":
                            if (ScaleIndex.Count() > 9)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                GetWeighingValue(19, ScaleIndex[9], "NO.19", tempValue);
                            }
                            break;
                        case "DD02338":
                            if (ScaleIndex.Count() > 9)
                            {
                                tempValue = Function.GetIns().Convert16To10(pointValue[str]);
                                tempValue = decimal.Parse(tempValue.ToString()) / 10;
                                // Scale 20 is the last one read. ScaleIndex entries after index 9
                                // are never used by this handler, and keys above DD02338 fall
                                // through the switch.
                                GetWeighingValue(20, ScaleIndex[9], "NO.20", tempValue);
                            }
                            break;
                    }
                }

                // This logs the queue size before the dequeue. The entry taken next is the oldest
                // batch slot, the one the scales have just finished.
                arrLog.Add(StationName + "队列总数：" + qScaleSchedulingModels.Count);
                arrLog.Add(StationName + "*************************** ");
                // Dequeue throws if the queue is empty. Because the outer catch swallows that
                // exception, the slot is not re-enqueued and the next state is not decided. The
                // rest of this method counts on one slot always being present.
                ScaleSchedulingNotify msgScaleSchedulingNotify = qScaleSchedulingModels.Dequeue();
                //当是称重状态保存出桶条码
                if (msgScaleSchedulingNotify.isWeighing)
                {
                    // These lines record what the closed slot held before any record is built. If
                    // building throws, arrLog has not been cleared yet, so the raw values still
                    // reach the trace log at the end of the pass.
                    arrLog.Add("WorkCommandID     " + msgScaleSchedulingNotify.WorkOrderNo);
                    arrLog.Add("Batch     " + msgScaleSchedulingNotify.CurrentBatch);
                    // A weighing slot can have no formula list. In that case nothing is logged
                    // here, and further down no scale records are built and no label is printed.
                    if (msgScaleSchedulingNotify.listFormulaModels != null)
                    {
                        foreach (FormulaModel enders in msgScaleSchedulingNotify.listFormulaModels)
                        {
                            FormulaModel msendFormulaModel = enders;
                            // WeighingValue is logged as it came from the slot, before the
                            // division by 1000 that is applied to the records below.
                            arrLog.Add(msendFormulaModel.ChannelNo + "   " + msendFormulaModel.WeighingValue);
                        }
                    }
                    #region
                    // An empty work order number marks a slot that carried nothing, such as an
                    // empty barrel. In that case no record is built, and the cached error barcodes
                    // are cleared instead.
                    if (msgScaleSchedulingNotify.WorkOrderNo != "")
                    {
                        // This inner try limits a failure to the batch being closed. The failure
                        // is logged at ERROR, and the method still refreshes the queue, adds the
                        // idle slot and decides the next metering state. A batch that fails here
                        // reaches neither AddWeighingRecord nor AutoSacleBatchComplete.
                        try
                        {
                            // This has to run before anything else here, because the
                            // isOutsideWeighing field it sets decides later whether labels are
                            // printed and which completion path is taken.
                            IsOutsideWeighing(msgScaleSchedulingNotify);

                            // Both record lists start empty rather than null. The label totals
                            // below call Count on listOutsideWeighingRecordModels without a null
                            // check, and every branch adds to listWeighingRecordModels directly.
                            WorkOrderCompletionBarcodeModel msgWorkOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                            msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                            msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                            // ProductNo and WorkOrderNo come from the closed slot, not from
                            // listWorkCommandModels, which this method changes afterwards for the
                            // next batch.
                            msgWorkOrderCompletionBarcodeModel.ProductNo = msgScaleSchedulingNotify.ProductNo;
                            msgWorkOrderCompletionBarcodeModel.WorkOrderNo = msgScaleSchedulingNotify.WorkOrderNo;

                            msgWorkOrderCompletionBarcodeModel.Batch = msgScaleSchedulingNotify.CurrentBatch;
                            msgWorkOrderCompletionBarcodeModel.FinishBatch = msgScaleSchedulingNotify.Batch;
                            // CurrentBatch is the batch being closed. Batch is the work order's
                            // total, which is stored here as FinishBatch.
                            msgWorkOrderCompletionBarcodeModel.OperatorID = UserAuthority.Common.Mtd.UserName;

                            //有MES模块，生成条码方法重新设置，否则不使用MES。
                            if (SystemClass.SysteSetting.MESExist)
                            {
                                // This is a fallback barcode made of the work order, the machine
                                // ID and the batch padded to four digits. For example, work order
                                // "W1", machine 3 and batch 7 give "W130007". It only remains if
                                // the MES call below throws.
                                msgWorkOrderCompletionBarcodeModel.Barcode = msgScaleSchedulingNotify.WorkOrderNo +
                                    SystemClass.SysteSetting.MachineID.ToString() + msgScaleSchedulingNotify.CurrentBatch.ToString("0000");
                                try
                                {
                                    // The MES barcode replaces the fallback. A failure is logged
                                    // and the fallback is kept, so the batch still gets a barcode.
                                    msgWorkOrderCompletionBarcodeModel.Barcode = b_WeighingRecord.GetBarcode(SystemClass.SysteSetting.BU_Code + SystemClass.SysteSetting.MachineID.ToString(), "AWS_" +
                                        SystemClass.SysteSetting.MachineID.ToString());
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
                                }
                            }
                            else
                            {
                                // CreateBarcode is only read when MES is absent. With MES on, this
                                // setting has no effect on the barcode.
                                if (SystemClass.SysteSetting.CreateBarcode)
                                {
                                    try
                                    {
                                        // barcodePrinter is also checked before every print below.
                                        // With no printer at this point, the batch gets the fixed
                                        // code here, and no label is printed later either.
                                        if (barcodePrinter != null)
                                        {
                                            // With local barcode generation switched on, the
                                            // printer supplies the code. If there is no printer,
                                            // or the call fails, the fixed test code is used
                                            // instead, so several batches can end up sharing the
                                            // same barcode.
                                            msgWorkOrderCompletionBarcodeModel.Barcode = barcodePrinter.GetBarcode(SystemClass.SysteSetting.BU_Code,
                                                                                                                                                                          msgWorkOrderCompletionBarcodeModel);
                                        }
                                        else
                                        {
                                            msgWorkOrderCompletionBarcodeModel.Barcode = "Test0000001";
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        msgWorkOrderCompletionBarcodeModel.Barcode = "Test0000001";
                                    }
                                }
                                else
                                {
                                    // With neither MES nor local generation, the same work order,
                                    // machine and four-digit batch pattern as the MES fallback is
                                    // used.
                                    msgWorkOrderCompletionBarcodeModel.Barcode = msgScaleSchedulingNotify.WorkOrderNo +
                                        SystemClass.SysteSetting.MachineID.ToString() + msgScaleSchedulingNotify.CurrentBatch.ToString("0000");
                                }
                            }
                            // Manual materials are only recorded for scale types up to
                            // VirtualManualScale. These depend on the enum order, so reordering
                            // OnLineManualScaleType changes which stations record them.
                            if (Convert.ToInt32(SystemClass.SysteSetting.OnLineManualScaleType) <= (int)OnLineManualScaleType.VirtualManualScale)
                            {
                                //手工料条码
                                #region 手工条码
                                if (msgScaleSchedulingNotify.listOutsideFormulaModels != null
                                    && msgScaleSchedulingNotify.listOutsideFormulaModels.Count > 0)
                                {
                                    // This first instance is replaced on every pass of the loop,
                                    // so only the records created inside the loop are added.
                                    WeighingRecordModel msgWeighingRecordModel = new WeighingRecordModel();
                                    foreach (FormulaModel enders in msgScaleSchedulingNotify.listOutsideFormulaModels)
                                    {
                                        FormulaModel msendFormulaModel = enders;
                                        msgWeighingRecordModel = new WeighingRecordModel();
                                        // Each manual record carries the closed slot's
                                        // CurrentBatch, the same batch number as the scale
                                        // records.
                                        msgWeighingRecordModel.Batch = msgScaleSchedulingNotify.CurrentBatch;
                                        msgWeighingRecordModel.MaterialNo = msendFormulaModel.MaterialNo;
                                        msgWeighingRecordModel.MaterialName = msendFormulaModel.MaterialName;
                                        msgWeighingRecordModel.ChannelNo = msendFormulaModel.ChannelNo;
                                        msgWeighingRecordModel.SetValue = msendFormulaModel.SetValue;
                                        // Manual materials are not weighed here, so their set
                                        // value is booked as the weighed value and they are never
                                        // flagged as errors.
                                        msgWeighingRecordModel.WeighingValue = msendFormulaModel.SetValue;
                                        msgWeighingRecordModel.IsError = 0;
                                        msgWeighingRecordModel.ChannelNo_Sort = msendFormulaModel.ChannelNo_Sort;//通道排序
                                        // Manual records go only to
                                        // listOutsideWeighingRecordModels. They count toward the
                                        // label total through SetValue, but they are absent from
                                        // listWeighingRecordModels, which is the list the overrun
                                        // pair check inspects for PrintError marks.
                                        msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(msgWeighingRecordModel);
                                    }
                                }
                                #endregion
                            }

                            // This is the label total in grams. Scale records are stored in
                            // kilograms, which is why they are divided by 1000 when stored and
                            // multiplied by 1000 again for the sum.
                            double strAllSetValue = 0;
                            // With no formula list, no scale record is built and no label is
                            // printed, and strAllSetValue stays 0. The model still goes on to the
                            // completion call, holding only manual records if there are any.
                            if (msgScaleSchedulingNotify.listFormulaModels != null)
                            {
                                // This is a placeholder only. Each branch below creates a new
                                // record for every channel it keeps.
                                WeighingRecordModel msgWeighingRecordModel = new WeighingRecordModel();
                                //没有报警信息
                                if (msgScaleSchedulingNotify.listAlarmInformationModels == null || msgScaleSchedulingNotify.listAlarmInformationModels.Count == 0)
                                {
                                    // With no alarm, AlarmType is 0, AlarmStation is not set, no
                                    // error label is printed and the error-barcode cache is left
                                    // as it is.
                                    msgWorkOrderCompletionBarcodeModel.AlarmType = 0;
                                    foreach (FormulaModel enders in msgScaleSchedulingNotify.listFormulaModels)
                                    {
                                        FormulaModel msendFormulaModel = enders;
                                        // With no alarms, channels that weighed nothing are left
                                        // out of the record entirely. The alarm branches below
                                        // instead keep every channel that has a set value.
                                        if (msendFormulaModel.WeighingValue > 0)
                                        {
                                            msgWeighingRecordModel = new WeighingRecordModel();
                                            msgWeighingRecordModel.Batch = msgScaleSchedulingNotify.CurrentBatch;
                                            msgWeighingRecordModel.MaterialNo = msendFormulaModel.MaterialNo;
                                            msgWeighingRecordModel.MaterialName = msendFormulaModel.MaterialName;
                                            msgWeighingRecordModel.ChannelNo = msendFormulaModel.ChannelNo;
                                            msgWeighingRecordModel.SetValue = msendFormulaModel.SetValue;
                                            // For example, a formula WeighingValue of 1250 is
                                            // stored as 1.25. SetValue is copied unchanged, and
                                            // the totals multiply both by 1000, so the code treats
                                            // SetValue as already being in the divided unit.
                                            msgWeighingRecordModel.WeighingValue = msendFormulaModel.WeighingValue / 1000;
                                            msgWeighingRecordModel.IsError = 0;
                                            msgWeighingRecordModel.ChannelNo_Sort = msendFormulaModel.ChannelNo_Sort;//通道排序
                                            // On this path, a channel with a positive weight but a
                                            // zero set value is still recorded. The alarm paths
                                            // filter on SetValue instead.
                                            msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Add(msgWeighingRecordModel);
                                        }
                                    }

                                    // CorrectBarcode is only set on the no-alarm and other-alarm
                                    // paths. The discharge alarm path below resets it to empty.
                                    SystemClass.RealTimeValueMS.RealTimeWeighing.CorrectBarcode = msgWorkOrderCompletionBarcodeModel.Barcode;

                                    // This total uses what was actually weighed on the scale
                                    // channels plus the set value of the manual materials. For
                                    // example, 1.2 kg weighed plus 0.3 kg manual gives 1500.
                                    strAllSetValue = (double)((msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels == null ?
                                        0 : msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.WeighingValue)) * 1000)
                                        + (double)((msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ?
                                        msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                    // When manual materials are pending, the completion label is
                                    // held back. AutoSacleBatchComplete then finishes the batch
                                    // instead of AddWeighingRecord.
                                    if (!isOutsideWeighing)
                                    {
                                        // Without a printer no label is printed, yet the record is
                                        // still saved through AddWeighingRecord and the main-log
                                        // line below is still written.
                                        if (barcodePrinter != null)
                                        {
                                            barcodePrinter.PrintBarcode(msgWorkOrderCompletionBarcodeModel.WorkOrderNo, msgScaleSchedulingNotify.CurrentBatch.ToString(),
                                                                        msgWorkOrderCompletionBarcodeModel.ProductNo, strAllSetValue, msgWorkOrderCompletionBarcodeModel.Barcode, msgWorkOrderCompletionBarcodeModel);
                                        }

                                        // Clear drops the queue count, work order, batch and
                                        // channel lines gathered above. The main log then receives
                                        // only this one message, and those lines are also missing
                                        // from the trace log written at the end.
                                        arrLog.Clear();
                                        arrLog.Add(string.Format("工单【{0}】出桶，没有手工料，微磅计量完成后列印完工条码", msgWorkOrderCompletionBarcodeModel.WorkOrderNo));
                                        Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.MAINLOG);
                                    }
                                    else
                                    {
                                        // This clears arrLog the same way as the print path but
                                        // logs a different message. Nothing is printed on this
                                        // path in this method.
                                        arrLog.Clear();
                                        arrLog.Add(string.Format("工单【{0}】出桶，有手工料，暂不列印完工条码", msgWorkOrderCompletionBarcodeModel.WorkOrderNo));
                                        Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.MAINLOG);
                                    }
                                }
                                else
                                {
                                    //卸料报警
                                    if (msgScaleSchedulingNotify.listAlarmInformationModels.Where(at => at.AlarmType == 2
                                        || at.AlarmType == 3 || at.AlarmType == 5).Count() > 0)
                                    {
                                        // When several alarm kinds are present, type 2 is handled
                                        // first, then type 3, then type 5. Only one branch runs,
                                        // so a batch with both type 2 and type 3 alarms is
                                        // recorded as type 2 only.
                                        int strErrorSort = 0;
                                        // Alarm type 2 is stored as AlarmType 1 on the record.
                                        // Only the first matching alarm's channel sort is used,
                                        // even if several channels raised it.
                                        if (msgScaleSchedulingNotify.listAlarmInformationModels.Where(at => at.AlarmType == 2).Count() > 0)
                                        {
                                            msgWorkOrderCompletionBarcodeModel.AlarmType = 1;
                                            //获取报警通道
                                            strErrorSort = msgScaleSchedulingNotify.listAlarmInformationModels.Where(at => at.AlarmType == 2).FirstOrDefault().ChannelNo_Sort;
                                            // This branch walks the formula list in its stored
                                            // order, so records are added in that order. The type
                                            // 3 branch sorts by descending channel sort instead.
                                            foreach (FormulaModel enders in msgScaleSchedulingNotify.listFormulaModels)
                                            {
                                                FormulaModel msendFormulaModel = enders;
                                                // Channels with no set value are left out entirely
                                                // on this path, even if something was weighed on
                                                // them.
                                                if (msendFormulaModel.SetValue > 0)
                                                {
                                                    msgWeighingRecordModel = new WeighingRecordModel();
                                                    msgWeighingRecordModel.Batch = msgScaleSchedulingNotify.CurrentBatch;
                                                    msgWeighingRecordModel.MaterialNo = msendFormulaModel.MaterialNo;
                                                    msgWeighingRecordModel.MaterialName = msendFormulaModel.MaterialName;
                                                    msgWeighingRecordModel.ChannelNo = msendFormulaModel.ChannelNo;
                                                    msgWeighingRecordModel.ChannelNo_Sort = msendFormulaModel.ChannelNo_Sort;
                                                    msgWeighingRecordModel.SetValue = msendFormulaModel.SetValue;
                                                    // Channels sorted after the alarm channel are booked
                                                    // at their set value and marked 2. The alarm channel
                                                    // itself keeps its real weight and is marked 1.
                                                    // Earlier channels keep their real weight with no
                                                    // mark. For example, with the alarm at sort 4, sort
                                                    // 5 is booked at set value.
                                                    if (msendFormulaModel.ChannelNo_Sort > strErrorSort)
                                                    {
                                                        // There is no division by 1000 here. SetValue goes
                                                        // in as it is, in the same unit the totals treat
                                                        // SetValue in everywhere.
                                                        msgWeighingRecordModel.WeighingValue = msendFormulaModel.SetValue;
                                                        msgWeighingRecordModel.IsError = 2;
                                                        msgWeighingRecordModel.PrintError = 2;
                                                    }
                                                    else if (msendFormulaModel.ChannelNo_Sort == strErrorSort)
                                                    {
                                                        // The alarm channel keeps its real weight, divided
                                                        // by 1000, while the label total below still counts
                                                        // its set value. For example, a set value of 1.0 and
                                                        // a weight of 800 give a record weight of 0.8 but
                                                        // still add 1000 to the total.
                                                        msgWeighingRecordModel.WeighingValue = msendFormulaModel.WeighingValue / 1000;
                                                        msgWeighingRecordModel.IsError = 1;
                                                        msgWeighingRecordModel.PrintError = 1;
                                                    }
                                                    else
                                                    {
                                                        msgWeighingRecordModel.WeighingValue = msendFormulaModel.WeighingValue / 1000;
                                                        msgWeighingRecordModel.IsError = 0;
                                                        msgWeighingRecordModel.PrintError = 0;
                                                    }
                                                    msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Add(msgWeighingRecordModel);
                                                }

                                            }

                                            //缓存称重数据
                                            if (SystemClass.RealTimeValueMS.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                // When three or more barcodes are cached, the oldest
                                                // is dropped before the new one is added. With
                                                // barcodes A, B and C held, adding D leaves B, C and
                                                // D.
                                                SystemClass.RealTimeValueMS.listWeighingErrorNotifys.RemoveAt(0);
                                            }
                                            // Only the barcode is cached. The same capped add
                                            // appears in the type 3 and type 5 branches, and the
                                            // whole list is cleared when a weighing slot with an
                                            // empty work order is closed.
                                            SystemClass.RealTimeValueMS.listWeighingErrorNotifys.Add(new WeighingErrorNotify() { ErrorBarcode = msgWorkOrderCompletionBarcodeModel.Barcode });

                                            // On alarm paths the label total uses set values, not
                                            // weighed ones, so the label shows the recipe amount
                                            // even for channels that were not fully dispensed.
                                            strAllSetValue = (double)((msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels == null ?
                                        0 : msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.SetValue)) * 1000)
                                        + (double)((msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ?
                                        msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                            // AlarmStation starts as the alarm sort in brackets.
                                            // The overrun branch appends scale pairs to it.
                                            msgWorkOrderCompletionBarcodeModel.AlarmStation = string.Format("[{0}]", strErrorSort);

                                            // As on the no-alarm path, pending manual materials
                                            // hold back printing. In that case neither the normal
                                            // label nor the error label is printed in this method.
                                            if (!isOutsideWeighing)
                                            {
                                                if (barcodePrinter != null)
                                                {
                                                    // The normal completion label is printed first, then
                                                    // the error label. Both are printed only when a
                                                    // printer exists.
                                                    barcodePrinter.PrintBarcode(msgWorkOrderCompletionBarcodeModel.WorkOrderNo, msgScaleSchedulingNotify.CurrentBatch.ToString(), msgWorkOrderCompletionBarcodeModel.ProductNo,
                                                                                strAllSetValue, msgWorkOrderCompletionBarcodeModel.Barcode, msgWorkOrderCompletionBarcodeModel);
                                                    barcodePrinter.PrintErrorBarcode(msgWorkOrderCompletionBarcodeModel);
                                                }

                                                // This path clears arrLog and writes the same
                                                // main-log message as the no-alarm path.
                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，没有手工料，微磅计量完成后列印完工条码", msgWorkOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.MAINLOG);
                                            }
                                            else
                                            {
                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，暂不列印完工条码", msgWorkOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.MAINLOG);
                                            }
                                        }
                                        else if (msgScaleSchedulingNotify.listAlarmInformationModels.Where(at => at.AlarmType == 3).Count() > 0)
                                        {
                                            // Alarm type 3 is stored as AlarmType 2. In this
                                            // branch, strErrorSort is treated as a station number
                                            // in which each station holds two channel sorts, so
                                            // station s covers sorts 2s-3 and 2s-2.
                                            msgWorkOrderCompletionBarcodeModel.AlarmType = 2;
                                            //计算超差报警站点
                                            //获取报警通道
                                            strErrorSort = msgScaleSchedulingNotify.listAlarmInformationModels.Where(at => at.AlarmType == 3).FirstOrDefault().ChannelNo_Sort;
                                            // Walking from the highest sort downward matters for
                                            // the last else below. It checks whether a channel
                                            // already added has been marked 1, and that only works
                                            // if the higher sort of the pair was processed first.
                                            foreach (FormulaModel enders in msgScaleSchedulingNotify.listFormulaModels.OrderByDescending(cns => cns.ChannelNo_Sort))
                                            {
                                                FormulaModel msendFormulaModel = enders;
                                                // Skipping channels without a set value affects the
                                                // pair check below. If sort 2s-2 is skipped, no
                                                // record is marked 1 yet, so sort 2s-3 takes the
                                                // mark instead.
                                                if (msendFormulaModel.SetValue > 0)
                                                {
                                                    //报警记录
                                                    msgWeighingRecordModel = new WeighingRecordModel();
                                                    msgWeighingRecordModel.Batch = msgScaleSchedulingNotify.CurrentBatch;
                                                    msgWeighingRecordModel.MaterialNo = msendFormulaModel.MaterialNo;
                                                    msgWeighingRecordModel.MaterialName = msendFormulaModel.MaterialName;
                                                    msgWeighingRecordModel.ChannelNo = msendFormulaModel.ChannelNo;
                                                    msgWeighingRecordModel.ChannelNo_Sort = msendFormulaModel.ChannelNo_Sort;//通道排序
                                                    msgWeighingRecordModel.SetValue = msendFormulaModel.SetValue;

                                                    // Worked example with alarm station 3, so 2s-2 = 4
                                                    // and 2s-4 = 2. Sorts above 4 are booked at set
                                                    // value and marked 2. Sorts 2 and below keep their
                                                    // weight. Sort 4 is marked 1 and adds "[3][4]". Sort
                                                    // 3 falls to the last else.
                                                    if (msendFormulaModel.ChannelNo_Sort > ((strErrorSort * 2) - 2))
                                                    {
                                                        // With station 1, the threshold 2s-2 is 0, so every
                                                        // channel with a positive sort lands here and is
                                                        // booked at its set value. If all sorts are
                                                        // positive, nothing is marked 1 and AlarmStation
                                                        // gets no pair.
                                                        msgWeighingRecordModel.WeighingValue = msendFormulaModel.SetValue;
                                                        msgWeighingRecordModel.IsError = 2;
                                                        msgWeighingRecordModel.PrintError = 2;
                                                    }
                                                    else if (msendFormulaModel.ChannelNo_Sort <= (strErrorSort * 2) - 4)
                                                    {
                                                        // Channels of earlier stations keep their real
                                                        // weight, divided by 1000, with no mark.
                                                        msgWeighingRecordModel.WeighingValue = msendFormulaModel.WeighingValue / 1000;
                                                        msgWeighingRecordModel.IsError = 0;
                                                        msgWeighingRecordModel.PrintError = 0;
                                                    }
                                                    else if ((msendFormulaModel.ChannelNo_Sort == ((strErrorSort * 2) - 2)))
                                                    {
                                                        msgWeighingRecordModel.WeighingValue = msendFormulaModel.WeighingValue / 1000;
                                                        msgWeighingRecordModel.IsError = 1;
                                                        msgWeighingRecordModel.PrintError = 1;
                                                        // For station 3, this appends "[3][4]". The pair is
                                                        // written as the sort minus one, then the sort
                                                        // itself.
                                                        msgWorkOrderCompletionBarcodeModel.AlarmStation += string.Format("[{0}][{1}]", (msendFormulaModel.ChannelNo_Sort) - 1, msendFormulaModel.ChannelNo_Sort);
                                                    }
                                                    else
                                                    {
                                                        // Sort 2s-3, the lower sort of the alarm station, is
                                                        // only marked 1 when the higher sort 2s-2 was not
                                                        // already marked. In that case it adds its own pair,
                                                        // for example "[3][4]" for sort 3. This way each
                                                        // station is listed only once.
                                                        if (msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Where(pe => pe.PrintError == 1).Count() > 0)
                                                        {
                                                            // The check looks at the whole record list. With the
                                                            // descending walk, only sort 2s-2 can carry mark 1
                                                            // by this point, because every higher sort was
                                                            // marked 2.
                                                            msgWeighingRecordModel.WeighingValue = msendFormulaModel.WeighingValue / 1000;
                                                            msgWeighingRecordModel.IsError = 0;
                                                            msgWeighingRecordModel.PrintError = 0;
                                                        }
                                                        else
                                                        {
                                                            // For example, with station 3 and a sort 4 whose set
                                                            // value is 0, sort 4 is skipped. Sort 3 then finds
                                                            // no record marked 1, so it takes mark 1 and appends
                                                            // "[3][4]".
                                                            msgWeighingRecordModel.WeighingValue = msendFormulaModel.WeighingValue / 1000;
                                                            msgWeighingRecordModel.IsError = 1;
                                                            msgWeighingRecordModel.PrintError = 1;
                                                            msgWorkOrderCompletionBarcodeModel.AlarmStation += string.Format("[{0}][{1}]", msendFormulaModel.ChannelNo_Sort, (msendFormulaModel.ChannelNo_Sort) + 1);
                                                        }
                                                    }

                                                    // In this branch, records are added in descending
                                                    // sort order. The other branches keep the formula
                                                    // list's order.
                                                    msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Add(msgWeighingRecordModel);
                                                }
                                            }

                                            //缓存称重数据
                                            if (SystemClass.RealTimeValueMS.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                // This uses the same three-entry cap as the type 2
                                                // branch.
                                                SystemClass.RealTimeValueMS.listWeighingErrorNotifys.RemoveAt(0);
                                            }
                                            SystemClass.RealTimeValueMS.listWeighingErrorNotifys.Add(new WeighingErrorNotify() { ErrorBarcode = msgWorkOrderCompletionBarcodeModel.Barcode });

                                            // The total uses set values again, so the real weight
                                            // recorded for a marked channel does not change the
                                            // label total.
                                            strAllSetValue = (double)((msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels == null ?
                                        0 : msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.SetValue)) * 1000)
                                        + (double)((msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ?
                                        msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                            if (!isOutsideWeighing)
                                            {
                                                if (barcodePrinter != null)
                                                {
                                                    barcodePrinter.PrintBarcode(msgWorkOrderCompletionBarcodeModel.WorkOrderNo, msgScaleSchedulingNotify.CurrentBatch.ToString(), msgWorkOrderCompletionBarcodeModel.ProductNo,
                                                                                strAllSetValue, msgWorkOrderCompletionBarcodeModel.Barcode, msgWorkOrderCompletionBarcodeModel);
                                                    // The print order is the same as in the type 2
                                                    // branch: the normal label first, then the error
                                                    // label.
                                                    barcodePrinter.PrintErrorBarcode(msgWorkOrderCompletionBarcodeModel);
                                                }

                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，没有手工料，微磅计量完成后列印完工条码", msgWorkOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.MAINLOG);
                                            }
                                            else
                                            {
                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，暂不列印完工条码", msgWorkOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.MAINLOG);
                                            }

                                        }
                                        else
                                        {
                                            msgWorkOrderCompletionBarcodeModel.AlarmType = 0;
                                            // Alarm type 5 records AlarmType 0 on the record, but
                                            // it still prints the error label and caches the
                                            // barcode.
                                            strErrorSort = msgScaleSchedulingNotify.listAlarmInformationModels.Where(at => at.AlarmType == 5).FirstOrDefault().ChannelNo_Sort;
                                            // This branch is only reached when the outer check
                                            // matched and neither type 2 nor type 3 is present, so
                                            // a type 5 alarm exists and FirstOrDefault finds it.
                                            // AlarmStation is not set on this path.
                                            foreach (FormulaModel enders in msgScaleSchedulingNotify.listFormulaModels)
                                            {
                                                FormulaModel msendFormulaModel = enders;
                                                // This uses the same set-value filter as the other
                                                // alarm branches, so unset channels are not
                                                // recorded.
                                                if (msendFormulaModel.SetValue > 0)
                                                {
                                                    msgWeighingRecordModel = new WeighingRecordModel();
                                                    msgWeighingRecordModel.Batch = msgScaleSchedulingNotify.CurrentBatch;
                                                    msgWeighingRecordModel.MaterialNo = msendFormulaModel.MaterialNo;
                                                    msgWeighingRecordModel.MaterialName = msendFormulaModel.MaterialName;
                                                    msgWeighingRecordModel.ChannelNo = msendFormulaModel.ChannelNo;
                                                    msgWeighingRecordModel.ChannelNo_Sort = msendFormulaModel.ChannelNo_Sort;//通道排序
                                                    msgWeighingRecordModel.SetValue = msendFormulaModel.SetValue;
                                                    // For example, with station 3, sorts 5 and above are
                                                    // booked at set value and marked 2, and sorts 4 and
                                                    // below keep their weight. Unlike the type 2 and
                                                    // type 3 branches, no sort is marked 1 here.
                                                    if (msendFormulaModel.ChannelNo_Sort >= (strErrorSort * 2) - 1)
                                                    {
                                                        // Sort 2s-1 itself is included in this case. With
                                                        // station 1, the threshold is 1, so every channel
                                                        // from sort 1 up is booked at its set value.
                                                        msgWeighingRecordModel.WeighingValue = msendFormulaModel.SetValue;
                                                        msgWeighingRecordModel.IsError = 2;
                                                        msgWeighingRecordModel.PrintError = 2;
                                                    }
                                                    else
                                                    {
                                                        msgWeighingRecordModel.WeighingValue = msendFormulaModel.WeighingValue / 1000;
                                                        msgWeighingRecordModel.IsError = 0;
                                                        msgWeighingRecordModel.PrintError = 0;
                                                    }
                                                    msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Add(msgWeighingRecordModel);
                                                }
                                            }
                                            //缓存称重数据
                                            if (SystemClass.RealTimeValueMS.listWeighingErrorNotifys.Count >= 3)
                                            {
                                                SystemClass.RealTimeValueMS.listWeighingErrorNotifys.RemoveAt(0);
                                            }
                                            SystemClass.RealTimeValueMS.listWeighingErrorNotifys.Add(new WeighingErrorNotify() { ErrorBarcode = msgWorkOrderCompletionBarcodeModel.Barcode });

                                            strAllSetValue = (double)((msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels == null ?
                                        0 : msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.SetValue)) * 1000)
                                        + (double)((msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ?
                                        msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                            // Printing and logging here follow the type 2 branch
                                            // exactly.
                                            if (!isOutsideWeighing)
                                            {
                                                if (barcodePrinter != null)
                                                {
                                                    barcodePrinter.PrintBarcode(msgWorkOrderCompletionBarcodeModel.WorkOrderNo, msgScaleSchedulingNotify.CurrentBatch.ToString(), msgWorkOrderCompletionBarcodeModel.ProductNo,
                                                                                strAllSetValue, msgWorkOrderCompletionBarcodeModel.Barcode, msgWorkOrderCompletionBarcodeModel);
                                                    barcodePrinter.PrintErrorBarcode(msgWorkOrderCompletionBarcodeModel);
                                                }

                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，没有手工料，微磅计量完成后列印完工条码", msgWorkOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.MAINLOG);
                                            }
                                            else
                                            {
                                                arrLog.Clear();
                                                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，暂不列印完工条码", msgWorkOrderCompletionBarcodeModel.WorkOrderNo));
                                                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.MAINLOG);
                                            }
                                        }
                                        //重置称重数据
                                        SystemClass.RealTimeValueMS.RealTimeWeighing.CorrectBarcode = "";
                                    }
                                    else
                                    {
                                        //允许出桶条码
                                        msgWorkOrderCompletionBarcodeModel.AlarmType = 0;
                                        // Alarms are present, but none of type 2, 3 or 5. The
                                        // records are built exactly as on the no-alarm path: only
                                        // channels with a positive weight, real weights divided by
                                        // 1000, no marks, no error label and no cache entry.
                                        foreach (FormulaModel enders in msgScaleSchedulingNotify.listFormulaModels)
                                        {
                                            FormulaModel msendFormulaModel = enders;
                                            if (msendFormulaModel.WeighingValue > 0)
                                            {
                                                msgWeighingRecordModel = new WeighingRecordModel();
                                                msgWeighingRecordModel.Batch = msgScaleSchedulingNotify.CurrentBatch;
                                                msgWeighingRecordModel.MaterialNo = msendFormulaModel.MaterialNo;
                                                msgWeighingRecordModel.MaterialName = msendFormulaModel.MaterialName;
                                                msgWeighingRecordModel.ChannelNo = msendFormulaModel.ChannelNo;
                                                msgWeighingRecordModel.SetValue = msendFormulaModel.SetValue;
                                                msgWeighingRecordModel.WeighingValue = msendFormulaModel.WeighingValue / 1000;

                                                msgWeighingRecordModel.IsError = 0;
                                                msgWeighingRecordModel.ChannelNo_Sort = msendFormulaModel.ChannelNo_Sort;//通道排序
                                                msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Add(msgWeighingRecordModel);
                                            }
                                        }

                                        // Like the no-alarm path, this sets CorrectBarcode. Only
                                        // the type 2, 3 and 5 paths reset it to empty.
                                        SystemClass.RealTimeValueMS.RealTimeWeighing.CorrectBarcode = msgWorkOrderCompletionBarcodeModel.Barcode;

                                        strAllSetValue = (double)((msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels == null ?
                                            0 : msgWorkOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.WeighingValue)) * 1000)
                                            + (double)((msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ?
                                            msgWorkOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.SetValue) * 1000 : 0));

                                        // Unlike the other branches, printing here writes no
                                        // main-log line and does not clear arrLog. The lines
                                        // gathered earlier in this pass therefore stay in the
                                        // buffer and reach the trace log.
                                        if (!isOutsideWeighing)
                                        {
                                            if (barcodePrinter != null)
                                            {
                                                barcodePrinter.PrintBarcode(msgWorkOrderCompletionBarcodeModel.WorkOrderNo, msgScaleSchedulingNotify.CurrentBatch.ToString(), msgWorkOrderCompletionBarcodeModel.ProductNo,
                                                                            strAllSetValue, msgWorkOrderCompletionBarcodeModel.Barcode, msgWorkOrderCompletionBarcodeModel);
                                            }
                                        }
                                        else
                                        {
                                            arrLog.Clear();
                                            arrLog.Add(string.Format("工单【{0}】出桶，有手工料，暂不列印完工条码", msgWorkOrderCompletionBarcodeModel.WorkOrderNo));
                                            Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.MAINLOG);
                                        }
                                    }
                                }
                            }

                            // isComplete is passed on so that whichever completion call runs below
                            // knows whether this batch ends the work order.
                            msgWorkOrderCompletionBarcodeModel.isComplete = msgScaleSchedulingNotify.isComplete;
                            // Exactly one completion call runs for each batch that gets this far.
                            // The choice depends on isOutsideWeighing as it stands after the
                            // IsOutsideWeighing call at the top of this block.
                            if (!isOutsideWeighing)
                                AddWeighingRecord(msgWorkOrderCompletionBarcodeModel);
                            else
                                AutoSacleBatchComplete(msgScaleSchedulingNotify, msgWorkOrderCompletionBarcodeModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
                        }
                    }
                    else
                    {
                        //清理称重数据
                        SystemClass.RealTimeValueMS.listWeighingErrorNotifys.Clear();
                    }
                    #endregion
                }

                // This point is reached for every dequeued slot. A slot whose isWeighing is false
                // produces no record and leaves the error-barcode cache untouched.
                arrLog.Add(StationName + "*************************** ");
                arrLog.Add(StationName + "刷新");
                // The closed slot is gone, so the display is refreshed before a new idle slot is
                // added.
                UpdateQueue();

                //重新添加状态信息
                ScaleModel = new ScaleSchedulingNotify();
                // The replacement slot starts idle, with empty, non-null formula lists. ScaleModel
                // keeps referring to this slot for the rest of the pass, and the branches below
                // may set isEmptyBarrel on it.
                ScaleModel.isWeighing = false;
                ScaleModel.listFormulaModels = new List<FormulaModel>();
                ScaleModel.listOutsideFormulaModels = new List<FormulaModel>();
                // One slot is dequeued and one is enqueued on every pass that gets this far, so
                // the queue length stays the same from pass to pass.
                qScaleSchedulingModels.Enqueue(ScaleModel);

                //重新更新状态机
                UpdateEndEmptyQueue();

                // From here on the code decides what the next batch does. No pending work order
                // means continue, switch recipe or stop. A pending one means the same recipe
                // again, a new recipe, or an empty barrel when it is finished.
                bool isEnter = false;
                // Index 0 is the only work command this method reads. A null or empty list sends
                // the decision to the lookup branch.
                if (listWorkCommandModels == null || listWorkCommandModels.Count == 0)
                {
                    // The next recipe is only looked up after an empty barrel or a same-recipe
                    // pass. Any other state first forces one empty barrel, which then leads back
                    // here on the next pass.
                    if (meteringControl == MeteringControl.EmptyBarrel || meteringControl == MeteringControl.SameMeasurement)
                    {
                        bool IsGetFormulaDetail = false;
                        // With continuous production off, IsGetFormulaDetail stays false. The line
                        // then stops once the queue holds no weighing or empty-barrel slots.
                        if ((bool)SystemClass.SysteSetting.ContinuousProduction)
                        {
                            // A true result is followed directly by reads of
                            // listWorkCommandModels[0], so the code relies on GetFormulaDetail
                            // leaving at least one entry in the list whenever it returns true.
                            IsGetFormulaDetail = GetFormulaDetail();
                        }
                        // When the lookup fails or is switched off, the else branch decides
                        // between stopping and carrying on with what is already queued.
                        if (IsGetFormulaDetail)
                        {
                            //当是跳停出桶
                            //且跳停工单即是上次所在工单则不可跳停
                            if (listWorkCommandModels[0].IsJump)
                            {
                                //不允许跳停工单与缓存中称重工单相同
                                if (qScaleSchedulingModels.Where(won => won.WorkOrderNo == listWorkCommandModels[0].WorkOrderNo).Count() > 0)
                                {
                                    // The fetched order is dropped, and the state becomes
                                    // SameMeasurement. Together with the now empty list, that
                                    // state sends the next pass back into this lookup.
                                    listWorkCommandModels.Clear();
                                    meteringControl = MeteringControl.SameMeasurement;
                                }
                                else
                                {
                                    // After the Dequeue, the order of the slot just closed is no
                                    // longer in the queue, so the check above cannot catch it.
                                    // This comparison covers that case.
                                    if (msgScaleSchedulingNotify.WorkOrderNo == listWorkCommandModels[0].WorkOrderNo)
                                    {
                                        listWorkCommandModels.Clear();
                                        meteringControl = MeteringControl.SameMeasurement;
                                    }
                                    else
                                    {
                                        // UpdateEndQueue, the state change and
                                        // AddMSScaleSchedulingModelsIn run in this order in every
                                        // branch that admits a batch. AddMSScaleSchedulingModelsIn
                                        // therefore runs with meteringControl already set to the
                                        // new state.
                                        isEnter = UpdateEndQueue();
                                        meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                                        AddMSScaleSchedulingModelsIn();

                                    }
                                }
                            }
                            else
                            {
                                // A fetched order that is not a jump is admitted as a different
                                // recipe, with no check against the queue.
                                isEnter = UpdateEndQueue();
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                                AddMSScaleSchedulingModelsIn();
                            }
                        }
                        else
                        {
                            //PC计量端停止
                            if (qScaleSchedulingModels.Where(w => w.isWeighing || w.isEmptyBarrel).Count() == 0)
                            {
                                // The idle slot queued above has both flags false, so on its own
                                // it does not block the stop. Only slots still weighing or marked
                                // as an empty barrel keep the line running.
                                WriteSysteReady("0");
                                // The state change is sent to the UI thread through the button's
                                // Dispatcher, because this handler can run on a different thread.
                                btnStart.Dispatcher.Invoke((Action)(() => { MState = StateMachine.IDLE; }));
                                // MeasurementEnd is neither EmptyBarrel nor SameMeasurement. If
                                // this handler runs again with no work orders, the else branch
                                // below therefore sets EmptyBarrel instead of stopping again.
                                meteringControl = MeteringControl.MeasurementEnd;
                            }
                            else
                            {
                                //PC计量端继续，没有要进的行了各站缓存值计量完成后再停下
                                meteringControl = MeteringControl.SameMeasurement;
                            }
                        }
                    }
                    else
                    {
                        // For example, a previous state of MeasurementEnd or
                        // SameMeasurementInBarrel leads here to EmptyBarrel, and the slot referred
                        // to by ScaleModel is flagged as an empty barrel.
                        meteringControl = MeteringControl.EmptyBarrel;
                        ScaleModel.isEmptyBarrel = true;
                    }
                }
                else
                {
                    // CurrentBatch is raised before the recipe is chosen, so the new entry in the
                    // queue carries the next batch number. For example, batch 2 of 5 becomes 3.
                    if (listWorkCommandModels[0].CurrentBatch < listWorkCommandModels[0].Batch)
                    {
                        listWorkCommandModels[0].CurrentBatch++;
                        //当锤度为更新公式时，则更新新的配方数据而不选择相同配方进桶
                        if (listWorkCommandModels[0].UpdateFormula)
                        {
                            // If the recipe cannot be refreshed, an empty barrel is used instead
                            // of weighing with the old recipe.
                            bool IsUpdateFormulaDetail = UpdateFormulaDetail(listWorkCommandModels[0].WorkOrderNo);
                            // UpdateFormulaDetail receives the work order number. On success, the
                            // refreshed recipe is admitted as a different recipe even though the
                            // work order has not changed.
                            if (IsUpdateFormulaDetail)
                            {
                                isEnter = UpdateEndQueue();
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                                AddMSScaleSchedulingModelsIn();
                            }
                            else
                            {
                                // CurrentBatch stays raised on this path, and the next pass
                                // compares it against Batch again.
                                meteringControl = MeteringControl.EmptyBarrel;
                                ScaleModel.isEmptyBarrel = true;
                            }
                        }
                        else
                        {
                            //当发生重新进桶错误时会重发工单指令，不重新下发配方则不进配方数据进入队列，
                            //则修改称重进桶不走相同配方进桶，从新走不同配方进桶，计量一次性计量系统原先配方数据。
                            //重新进桶
                            if (listWorkCommandModels[0].ISFailureBarrel && meteringControl == MeteringControl.DifferentMeasurementInBarrel)
                            {
                                // A retry needs both the failure flag and a previous state of
                                // DifferentMeasurementInBarrel. After a same-recipe batch, the
                                // flag alone leads to the same-recipe path below.
                                arrLog.Add("进桶失败重新进桶");
                                isEnter = UpdateEndQueue();
                                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
                                AddMSScaleSchedulingModelsIn();
                            }
                            else
                            {
                                // Later batches of one order normally take this path, with the
                                // same recipe entering again as SameMeasurementInBarrel.
                                isEnter = UpdateEndQueue();
                                meteringControl = MeteringControl.SameMeasurementInBarrel;
                                AddMSScaleSchedulingModelsIn();
                            }
                        }
                        // The failure flag is cleared on every new batch, so a retry is only made
                        // once for each failure.
                        listWorkCommandModels[0].ISFailureBarrel = false;
                    }
                    else if (listWorkCommandModels[0].CurrentBatch >= listWorkCommandModels[0].Batch)
                    {
                        // For example, once batch 5 of 5 has been admitted, 5 >= 5 clears the list
                        // and an empty barrel follows. On the next pass, the empty list together
                        // with EmptyBarrel takes the lookup branch, which fetches the next order
                        // when continuous production is on.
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
                // This text goes only to the trace log. A state without a case in the switch
                // leaves just the prefix.
                string StrMeteringEvent = "下次称量状态:";
                switch (meteringControl)
                {
                    case MeteringControl.MeteringDefault:
                        StrMeteringEvent += "初始状态";
                        break;
                    case MeteringControl.SameMeasurementInBarrel:
                        StrMeteringEvent += "相同配方进桶";
                        break;
                    case MeteringControl.DifferentMeasurementInBarrel:
                        StrMeteringEvent += "不同配方进桶";
                        break;
                    case MeteringControl.EmptyBarrel:
                        StrMeteringEvent += "进空桶";
                        break;
                    case MeteringControl.SameMeasurement:
                        StrMeteringEvent += "相同配方不进桶";
                        break;
                    case MeteringControl.MeasurementEnd:
                        StrMeteringEvent += "计量结束";
                        break;
                }
                arrLog.Add(StrMeteringEvent);
                // This line assumes listWorkCommandModels is not null here. A null list from the
                // branch above would throw, and the outer catch would swallow it.
                arrLog.Add("配方个数" + listWorkCommandModels.Count);

                // This is the second refresh, made after the idle slot was queued and the
                // next-state branches ran.
                arrLog.Add(StationName + "刷新");
                UpdateQueue();
                // Everything in arrLog since its last Clear goes to the trace log, including the
                // next-state text and the work command count.
                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.TRACELOG);
                // A fresh buffer is started so that the completion message goes to the main log on
                // its own.
                arrLog = new ArrayList();
                arrLog.Add("获取上传资料完成");
                Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.MAINLOG);

                // The upload step comes last, so that the device sees the final queue and metering
                // state for this pass.
                UploadDeviceRun();
            }
            catch (Exception ex)
            {
                // This is logged at NORMAL, unlike the batch catch above, which uses ERROR.
                // Nothing is retried here.
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.NORMAL);
            }
        }
    }
}
