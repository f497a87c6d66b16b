/*
 * Part of the SMicroScale station control that stores per-channel weighing results, prints
 * completion and error labels, and starts background reading of live scale values and metering
 * flags. GetWeighingValue updates or adds a FormulaModel in the scheduling entry at a given
 * position. PrintBarcode and PrintErrorBarcode write into the Content of the print words held by
 * printService and printErrorService, and PrintBarcode also writes into printService's codes. Both
 * then call TSCBarcodePrint, and both do nothing when SysteSetting.PrintBarcode is off.
 * GetRealTimeWeighing and GetRealTimeMeasurement find point lists in the "RealTimeWeighing" device
 * group and start a task that reads them through OPC or Modbus. The two ReadSeriesDataComplete
 * handlers take dictionaries keyed by point address and write the values into the shared
 * SRealTimeValue.RealTimeWeighing properties.
 */
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.BLL;
using AutoScale.Model;
using Common;
using PrintBarcode = AutoScale.Business.Common.SystemClass.PrintBarcode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// SMicroScale.xaml 的交互逻辑
    /// </summary>
    public partial class SMicroScale : UserControl
    {
        /// <summary>
        /// 获取称量数据
        /// </summary>
        /// <param name="strChannelNo"></param>
        private void GetWeighingValue(int ChannelNo_Sort,int indexScale, string strChannelNo, decimal WeighingValue)
        {
            // Each method here wraps its body in a try/catch that writes any exception to the
            // system error log, so callers never see a failure from these methods.
            try
            {
                // indexScale is a zero-based position. With three entries, an index of 3 or more
                // is ignored and nothing is logged. A negative index makes ElementAt throw, and
                // that exception is logged.
                if (qScaleSchedulingModels.Count > indexScale)
                {
                    // Only channels whose sort number is at most BarrelNum are stored. With
                    // BarrelNum 12, a value for sort number 13 is dropped.
                    if (ChannelNo_Sort <= BarrelNum)
                    {
                        // A missing list is created on first use, so the later Where and Add calls
                        // never meet null.
                        if (qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels == null)
                        {
                            qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels = new List<FormulaModel>();
                        }
                        // The match is on the ChannelNo string, not on ChannelNo_Sort. If several
                        // entries share the string, only the first one is updated.
                        FormulaModel formulaModel = qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Where(l => l.ChannelNo == strChannelNo)
                                                                                                                      .FirstOrDefault();
                        if (formulaModel != null)
                        {
                            // An existing entry keeps the ChannelNo_Sort it was created with; only
                            // its weight changes.
                            formulaModel.WeighingValue = WeighingValue;
                        }
                        else
                        {
                            // Each new channel is appended with its sort number and first value,
                            // so later calls for the same string take the update branch.
                            qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Add(new FormulaModel
                            {
                                ChannelNo = strChannelNo,
                                ChannelNo_Sort = ChannelNo_Sort,
                                WeighingValue = WeighingValue
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 称量完成后打印条码
        /// </summary>
        private void PrintBarcode(string strWorkOrderNO,string Batch,string FormulaName,
            double WeighingWeight,string barcode, WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // With label printing off in the settings, the method returns before touching the
                // template, so no Content or Code value changes.
                if (!SysteSetting.PrintBarcode) return;
                if (printService != null)
                {
                    if (printService.printWords != null)
                    {
                        WeighingRecordModel weighingRecordModel = null;
                        // The record that supplies MaterialNo and MaterialName is the first one
                        // with a positive SetValue. It stays null when the model is null, when its
                        // list is null or empty, or when no record has SetValue above zero.
                        if (workOrderCompletionBarcodeModel!=null)
                        { 
                            if(workOrderCompletionBarcodeModel.listWeighingRecordModels!=null
                                && workOrderCompletionBarcodeModel.listWeighingRecordModels.Count > 0)
                            {
                                weighingRecordModel= workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(m => m.SetValue > 0).FirstOrDefault();
                            }
                        }
                        // Each template word is filled in place. Its label is looked up as an
                        // application resource keyed by word.Text, falling back to that text when
                        // no resource exists, and the field value is appended to the label.
                        foreach (PrintBarcode.PrintWord word in printService.printWords)
                        {
                            string sWords = word.Text;
                            string wordStr = Application.Current.TryFindResource(sWords) == null ? sWords : Application.Current.TryFindResource(sWords).ToString();
                            ////UTF8编码转GB2312编码
                            UTF8Encoding utf8 = new UTF8Encoding();
                            Byte[] utf8Bytes = utf8.GetBytes(wordStr);
                            string utf8Str = utf8.GetString(utf8Bytes);
                            Encoding bgk = Encoding.GetEncoding("gb2312");
                            Byte[] bgkBytes = Encoding.Convert(utf8, bgk, utf8Bytes);
                            string bgkStr = bgk.GetString(bgkBytes);
                            string wordValue = wordStr;
                            // Keys not handled below, and the two material keys when no record was
                            // found, leave Content untouched, so text from an earlier print can
                            // remain on those words.
                            switch (word.Key)
                            {
                                case "WorkCommand":
                                    word.Content = wordValue + strWorkOrderNO;
                                    break;
                                case "Batch":
                                    word.Content = wordValue + Batch;
                                    break;
                                case "FormulaName":
                                    word.Content = wordValue + FormulaName;
                                    break;
                                case "MaterialPackageWeight":
                                    // The weight uses default double formatting plus a gram unit,
                                    // for example 12.5 becomes "12.5 g".
                                    word.Content = wordValue + WeighingWeight.ToString() + " g";
                                    break;
                                case "MachineName":
                                    word.Content = wordValue + SysteSetting.MachineID;
                                    break;
                                case "WeighingTime":
                                    // The weighing time is the moment of printing, in the current
                                    // culture's default date-time format.
                                    word.Content = wordValue + DateTime.Now.ToString();
                                    break;
                                case "EffectiveTime":
                                    // The effective time is exactly seven days after the print
                                    // moment. A label printed at 08:00 shows 08:00 on the day one
                                    // week later.
                                    word.Content = wordValue + DateTime.Now.AddDays(7).ToString();
                                    break;
                                case "MaterialNo":
                                    if (weighingRecordModel != null)
                                    {
                                        word.Content = wordValue + weighingRecordModel.MaterialNo;
                                    }                                   
                                    break;
                                case "MaterialName":
                                    if (weighingRecordModel != null)
                                    {
                                        word.Content = wordValue + weighingRecordModel.MaterialName;
                                    }                                 
                                    break;
                                default: break;
                            }
                        }
                    }
                    // Every code element on the label gets the same barcode string.
                    if (printService.printCodes != null)
                    {
                        printService.printCodes.ForEach(c => c.Code = barcode);
                    }
                    // The print call runs even when printWords or printCodes is null, using
                    // whatever the template then holds.
                    printService.TSCBarcodePrint();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// Prints an error label from printErrorService. It shows the work order, the batch, a
        /// "RowError" line for the first record flagged PrintError 1, and a grid of up to twenty
        /// cells for records flagged PrintError 2, in ChannelNo_Sort order.
        /// </summary>
        private void PrintErrorBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // This uses the same settings gate as PrintBarcode: with printing off, nothing is
                // cleared and nothing is printed.
                if (!SysteSetting.PrintBarcode) return;
                if (printErrorService != null)
                {
                    if (printErrorService.printWords != null)
                    {
                        // All contents are blanked first, so cells left unused in this print do
                        // not carry values from an earlier one.
                        printErrorService.printWords.ForEach(c => c.Content = "");
                        // Without a record list, only the blanking applies and a label with empty
                        // fields is printed. A null model throws at this point, and the exception
                        // is logged before anything is printed.
                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                        {
                            PrintBarcode.PrintWord word = printErrorService.printWords.Where(name => name.Key == "WorkCommand")
                                                                                        .FirstOrDefault();
                            if(word!=null)
                            {
                                string sWords = word.Text;
                                // Unlike PrintBarcode, the label here is word.Text as it stands,
                                // with no resource lookup.
                                word.Content  = sWords + workOrderCompletionBarcodeModel.WorkOrderNo;
                            }
                            word = printErrorService.printWords.Where(name => name.Key == "Batch").FirstOrDefault() ;
                            if (word != null)
                            {
                                string sWords = word.Text;
                                word.Content  =sWords+ workOrderCompletionBarcodeModel.Batch;
                            }
                            word = printErrorService.printWords.Where(name => name.Key == "RowError").FirstOrDefault();
                            if (word != null)
                            {
                                 WeighingRecordModel weighingRecordModel = workOrderCompletionBarcodeModel
                                                                                       .listWeighingRecordModels
                                                                                       .Where(pe => pe.PrintError == 1)
                                                                                       .FirstOrDefault();
                                if (weighingRecordModel != null)
                                {
                                    // The weight is multiplied by 1000 to print in grams. A
                                    // WeighingValue of 0.0125 gives "12.5 g" after the
                                    // AlarmStation text. If no record has PrintError 1, this word
                                    // stays blank.
                                    word.Content = workOrderCompletionBarcodeModel.AlarmStation + (double)(weighingRecordModel.WeighingValue*1000) + " g";
                                }
                            }
                            // The row and column cursor starts at the first cell and moves only
                            // when a PrintError 2 record is placed.
                            int row = 1;
                            int column = 1;
                            foreach (var pe in workOrderCompletionBarcodeModel
                                               .listWeighingRecordModels
                                               .OrderBy(cns=>cns.ChannelNo_Sort)
                                               )
                            {
                                // Records with any other PrintError value take no cell, so the
                                // grid packs the flagged records together in sort order.
                                if(pe.PrintError==2)
                                {
                                    // Only rows 1 to 5 are handled. After twenty flagged records,
                                    // row becomes 6 and no case matches, so any further records
                                    // are not placed.
                                    switch(row)
                                    {
                                        case 1:
                                        case 2:
                                        case 3:
                                        case 4:
                                        case 5:
                                            switch (column)
                                            {
                                                case 1:
                                                case 2:
                                                case 3:
                                                    // The word key counts the cells row by row
                                                    // ("ChannelNoError1" to "ChannelNoError4" on the first
                                                    // row, "ChannelNoError5" to "ChannelNoError8" on the
                                                    // second, up to "ChannelNoError20").
                                                    word = printErrorService.printWords.Where(name => name.Key == "ChannelNoError" + (column + (row - 1) * 4))
                                                                                        .FirstOrDefault();
                                                    // If the template has no word for this key, the cell
                                                    // is skipped but still uses up a position.
                                                    if (word != null)
                                                    {
                                                        string sWords = word.Text;
                                                        // Cell text is the sort number in brackets followed
                                                        // by grams. Sort number 3 with 0.05 gives "[3]50 g".
                                                        word.Content =  "["+pe.ChannelNo_Sort + "]" + (double)(pe.WeighingValue * 1000)+" g";
                                                    }                                                    
                                                    // Columns 1 to 3 only move one cell to the right on
                                                    // the same row.
                                                    column += 1;
                                                    break;
                                                case 4:
                                                    word = printErrorService.printWords.Where(name => name.Key == "ChannelNoError" + (column + (row - 1) * 4))
                                                                                        .FirstOrDefault();
                                                    if (word != null)
                                                    {
                                                        string sWords = word.Text;
                                                        word.Content =  "[" + pe.ChannelNo_Sort + "]"+ (double)(pe.WeighingValue * 1000) + " g";
                                                    }                                                    
                                                    // The fourth cell wraps to column 1 of the next row.
                                                    // The fifth flagged record therefore lands on
                                                    // "ChannelNoError5".
                                                    column = 1;
                                                    row += 1;
                                                    break;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    // The error label is printed even when printWords is null, with the template
                    // as it stands.
                    printErrorService.TSCBarcodePrint();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 获取实时称量
        /// </summary>
        private void GetRealTimeWeighing()
        {
            try
            {
                // The group and device are found on the calling thread. A missing
                // "RealTimeWeighing" group throws here and is logged, and no task is started.
                Device RealTimeWeighing = deviceService.listGroups.Where(g => g.Name == "RealTimeWeighing").ToList().FirstOrDefault()
                                                              .listDevices.Where(t => t.Title == "ScaleValue").FirstOrDefault();
                // The task is created and then started explicitly. The method returns at once
                // without waiting, and exceptions thrown inside the task are not caught by this
                // try block.
                Task task = new Task(() =>
                {
                    // The OPC reader is used when its real-time weighing flag is set, otherwise
                    // the Modbus reader, both at the TenSeconds rate. OPC receives a delegate that
                    // reads listPoints when invoked, while Modbus receives the list itself.
                    if (OPCInterface.GetIns().EnableRealTimeWeighing)
                    {
                        OPCInterface.GetIns().FpRealTimeWeighing.Read((int)UpdateRate.TenSeconds, () => RealTimeWeighing.listPoints);
                    }
                    else
                    {
                        ModbusInterface.GetIns().FpRealTimeWeighing.ReadAsync((int)UpdateRate.TenSeconds, RealTimeWeighing.listPoints);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// Maps the even point addresses DD02400 to DD02422 onto scale slots NO_1 to NO_12.
        /// Addresses not listed are ignored.
        /// </summary>
        private void FpRealTimeWeighing_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                foreach (string sAdd in pointValue.Keys)
                {
                    switch (sAdd)
                    {
                        case "DD02400":
                            // The raw string goes through Convert16To10, its result is parsed as a
                            // decimal, and the number is divided by 10. A result of 1234 is stored
                            // as 123.4. A value that fails to parse ends the loop: slots written
                            // before it keep their new values, and later keys are skipped.
                            SRealTimeValue.RealTimeWeighing.NO_1 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02402":
                            SRealTimeValue.RealTimeWeighing.NO_2 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02404":
                            SRealTimeValue.RealTimeWeighing.NO_3 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02406":
                            SRealTimeValue.RealTimeWeighing.NO_4 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02408":
                            SRealTimeValue.RealTimeWeighing.NO_5 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02410":
                            SRealTimeValue.RealTimeWeighing.NO_6 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02412":
                            SRealTimeValue.RealTimeWeighing.NO_7 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02414":
                            SRealTimeValue.RealTimeWeighing.NO_8 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02416":
                            SRealTimeValue.RealTimeWeighing.NO_9 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02418":
                            SRealTimeValue.RealTimeWeighing.NO_10 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02420":
                            SRealTimeValue.RealTimeWeighing.NO_11 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                        case "DD02422":
                            SRealTimeValue.RealTimeWeighing.NO_12 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[sAdd]).ToString()) / 10;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// Follows the same pattern as GetRealTimeWeighing, but reads the "Measurement" device of
        /// the same group through the measurement readers and the measurement enable flag.
        /// </summary>
        private void GetRealTimeMeasurement()
        {
            try
            {
                // A missing group throws here and is logged before any task exists.
                Device RealTimeMeasurement = deviceService.listGroups.Where(g => g.Name == "RealTimeWeighing").ToList().FirstOrDefault()
                                                             .listDevices.Where(t => t.Title == "Measurement").FirstOrDefault();
                Task task = new Task(() =>
                {
                    if (OPCInterface.GetIns().EnableRealTimeMeasurement)
                    {
                        OPCInterface.GetIns().FpRealTimeMeasurement.Read((int)UpdateRate.TenSeconds, () => RealTimeMeasurement.listPoints);
                    }
                    else
                    {
                        // The Modbus path gets the point list object at the moment the task runs.
                        ModbusInterface.GetIns().FpRealTimeMeasurement.ReadAsync((int)UpdateRate.TenSeconds, RealTimeMeasurement.listPoints);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// Maps the addresses M0981 to M0992 onto the flags NO_Metering_1 to NO_Metering_12.
        /// Addresses not listed are ignored.
        /// </summary>
        private void FpRealTimeMeasurement_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                foreach (string sAdd in pointValue.Keys)
                {
                    switch (sAdd)
                    {
                        case "M0981":
                            // A flag is true only when the value text is exactly "1". Values such
                            // as "0", "01", "True" or an empty string all give false.
                            SRealTimeValue.RealTimeWeighing.NO_Metering_1 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0982":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_2 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0983":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_3 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0984":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_4 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0985":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_5 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0986":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_6 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0987":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_7 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0988":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_8 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0989":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_9 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0990":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_10 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0991":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_11 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                        case "M0992":
                            SRealTimeValue.RealTimeWeighing.NO_Metering_12 = pointValue[sAdd].ToString() == "1" ? true : false;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

    }
}
