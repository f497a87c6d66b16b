/*
 * Part of the MicroScale_2412 control that stores per-channel weighing values, fills print
 * templates for labels and runs two background polling loops. GetWeighingValue updates or adds a
 * channel entry in one scheduling model's formula list. PrintBarcode and PrintErrorBarcode each
 * write text into a print service's word fields and then call TSCBarcodePrint, and both stop early
 * when SysteSetting.PrintBarcode is off. GetRealTimeWeighing and GetRealTimeMeasurement start
 * endless tasks that read the device every 500 ms, each gated by a SystemSetting flag.
 * FpRealTimeWeighing_ReadSeriesDataComplete turns read results into the twelve RealTimeValue_2412
 * scale readings.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using AutoScale.Business.Common.SystemClass;
using Common;
using PrintBarcode = AutoScale.Business.Common.SystemClass.PrintBarcode;
using System.Linq;
using AutoScale.Business.PropertyUI;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Data;
using AutoScale.Model;
using System.Text;
using System.Threading;
namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale_2412.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412 : UserControl
    {
        /// <summary>
        /// Updates the weighing value of one channel inside the scheduling model at position
        /// indexScale. If no entry with that channel exists yet, it adds one. An index at or past
        /// Count does nothing. A negative index makes ElementAt throw, and the catch below logs it.
        /// </summary>
        private void GetWeighingValue(int ChannelNo_Sort, int indexScale, string strChannelNo, decimal WeighingValue)
        {
            try
            {
                // ElementAt is evaluated again for every access below, so each access reaches the
                // same model only while the collection is not changed in between.
                if (qScaleSchedulingModels.Count > indexScale)
                {
                    if (qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels == null)
                    {
                        // A model with no formula list gets an empty one here, so the first value
                        // for any channel goes through the add branch.
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels = new List<FormulaModel>();
                    }
                    var keyModels = qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Where(key => key.ChannelNo == strChannelNo).FirstOrDefault();
                    if (keyModels != null)
                    {
                        // Every entry with a matching ChannelNo gets the new value, including
                        // duplicates. ChannelNo_Sort is left as it was, because it is only set
                        // when an entry is added.
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.ForEach(m =>
                        {
                            if (m.ChannelNo == strChannelNo)
                            {
                                m.WeighingValue = WeighingValue;
                            }

                        });
                    }
                    else
                    {
                        // A new channel's entry records its sort key here. PrintErrorBarcode later
                        // orders records by that key when it lays them out.
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Add(new FormulaModel { ChannelNo = strChannelNo, ChannelNo_Sort = ChannelNo_Sort, WeighingValue = WeighingValue });
                    }
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e);
            }
        }
        /// <summary>
        /// 工单条码打印
        /// </summary>
        /// <param name="strWorkOrderNO">工单号</param>
        /// <param name="Batch">批次号</param>
        /// <param name="FormulaName">配方名称</param>
        /// <param name="WeighingWeight">称量重量</param>
        private void PrintBarcode(string strWorkOrderNO, string Batch, string FormulaName, double WeighingWeight, string barcode, WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
        
            try
            {
                // With barcode printing switched off in settings, nothing is filled and the
                // printer is never called.
                if (!AutoScale.Business.Common.SystemClass.SysteSetting.PrintBarcode)
                {
                   return;
                }
                // With no print service, nothing happens. When printWords is null, the codes are
                // still set and the label still prints.
                if (printService != null)
                {
                    if (printService.printWords != null)
                    {
                        WeighingRecordModel weighingRecordModel = null;
                        if (workOrderCompletionBarcodeModel != null)
                        {
                            if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null && workOrderCompletionBarcodeModel.listWeighingRecordModels.Count > 0)
                            {
                                // Only the first record with SetValue above zero supplies
                                // MaterialNo and MaterialName. If there is no such record, those
                                // two fields print only their label prefix.
                                weighingRecordModel = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(m => m.SetValue > 0).FirstOrDefault();
                            }
                        }
                        // Each template word becomes a label followed by a value. The template's
                        // Key picks the value, and a Key not handled below keeps whatever Content
                        // it had from an earlier print.
                        foreach (var print in printService.printWords)
                        {
                            string value = print.Text;
                            // The label comes from the application resource named by the word's
                            // Text. If no such resource exists, the Text itself is used as the
                            // label.
                            string defa = System.Windows.Application.Current.TryFindResource(value) == null ? value : System.Windows.Application.Current.TryFindResource(value).ToString();
                            UTF8Encoding utf8 = new UTF8Encoding();   //unicode to utf-8
                            byte[] temp = utf8.GetBytes(defa);
                            string strReslutUTF8 = utf8.GetString(temp);

                            Encoding gb2312 = Encoding.GetEncoding("gb2312");
                            byte[] tempgb2312 = Encoding.Convert(utf8, gb2312, temp);    //utf8 to gb2312

                            string strReslutgb2312 = gb2312.GetString(tempgb2312);
                            // The resource-resolved text defa is the prefix used for every field
                            // in the switch.
                            string gb2312str = defa;
                            switch (print.Key)
                            {
                                case "WorkCommand":
                                    print.Content = gb2312str + strWorkOrderNO;
                                    break;
                                case "Batch":
                                    print.Content = gb2312str + Batch;
                                    break;
                                case "FormulaName":
                                    print.Content = gb2312str + FormulaName;
                                    break;
                                case "MaterialPackageWeight":
                                    // The weight is printed in the double's default ToString form
                                    // with a gram suffix, so 12.5 prints as the label followed by
                                    // "12.5 g".
                                    print.Content = gb2312str + WeighingWeight.ToString() + " g";
                                    break;
                                case "MachineName":
                                    print.Content = gb2312str + AutoScale.Business.Common.SystemClass.SysteSetting.MachineID;
                                    break;
                                case "WeighingTime":
                                    // WeighingTime and EffectiveTime are both taken when the label
                                    // is built, not when the weighing happened.
                                    print.Content = gb2312str + System.DateTime.Now.ToString();
                                    break;
                                case "EffectiveTime":
                                    // The effective time is the current local time plus seven days
                                    // in the default date format. For example, a label printed on
                                    // the 1st shows an effective time on the 8th at the same clock
                                    // time.
                                    print.Content = gb2312str + System.DateTime.Now.AddDays(7).ToString();
                                    break;
                                case "MaterialNo":
                                    print.Content = gb2312str + (weighingRecordModel != null ? weighingRecordModel.MaterialNo : "");
                                    break;
                                case "MaterialName":
                                    print.Content = gb2312str + (weighingRecordModel != null ? weighingRecordModel.MaterialName : "");
                                    break;
                            }
                           
                        }                      
                    }
                    // Every barcode element on the template gets the same barcode string.
                    if (printService.printCodes != null)
                    {
                        printService.printCodes.ForEach(c =>
                        {
                            c.Code = barcode;
                        });
                    }
                  
                    // Printing runs after all fields are filled, because the words and codes on
                    // printService are the state the print call uses.
                    printService.TSCBarcodePrint();
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e);
            }
        }

        /// <summary>
        /// 投料偏差报警后打印订单完成条码
        /// </summary>
        private void PrintErrorBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            // Prints the order-completion label used after a feed-deviation alarm. The label holds
            // the work order, the batch, the alarm station with its weight, and up to 20
            // per-channel weights laid out in a 5 by 4 grid.
            try
            {
                if (!AutoScale.Business.Common.SystemClass.SysteSetting.PrintBarcode)
                {
                    return;
                }
                if (printErrorService != null)
                {
                    if (printErrorService.printWords != null)
                    {
                        // All contents are cleared first. Fields this call doesn't fill, such as
                        // unused grid cells, then print empty instead of showing values from the
                        // previous label.
                        printErrorService.printWords.ForEach(c =>
                        {
                            c.Content = "";
                        });
                        // A null model throws here. The catch logs it, and no label is printed. A
                        // null record list still prints a label with every field blank.
                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                        {
                            PrintBarcode.PrintWord printWord = null;
                            //工单
                            printWord = printErrorService.printWords.Where(name => name.Key == "WorkCommand").FirstOrDefault();
                            if (printWord != null)
                            {
                                // Unlike PrintBarcode, the label prefix here is the raw Text with
                                // no resource lookup.
                                string str01 = printWord.Text;
                                printWord.Content = str01 + workOrderCompletionBarcodeModel.WorkOrderNo;
                            }
                            //批次号
                            printWord = printErrorService.printWords.Where(name => name.Key == "Batch").FirstOrDefault();
                            if (printWord != null)
                            {
                                string str01 = printWord.Text;
                                printWord.Content = str01 + workOrderCompletionBarcodeModel.Batch;
                            }
                            //报警工位
                            printWord = printErrorService.printWords.Where(name => name.Key == "RowError").FirstOrDefault();
                            if (printWord != null)
                            {
                                // Only the first record flagged PrintError 1 is used. Its content
                                // has no Text prefix; it is AlarmStation followed by the weight in
                                // grams.
                                var pe = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(m => m.PrintError == 1).FirstOrDefault();
                                if (pe != null)
                                {
                                    // WeighingValue is multiplied by 1000 before printing, so
                                    // 0.0125 becomes "12.5 g". The decimal result is cast to
                                    // double for the text.
                                    printWord.Content = workOrderCompletionBarcodeModel.AlarmStation + (double)(pe.WeighingValue * 1000) + " g";
                                }
                            }
                            // row and column select the grid cell for the next record flagged
                            // PrintError 2. The cell key is "Row" followed by both numbers, so row
                            // 2, column 3 looks up "Row23".
                            int row = 1; int column = 1;
                            // Records are placed in ChannelNo_Sort order. Records with any
                            // PrintError value other than 2 take no cell.
                            foreach (WeighingRecordModel item in workOrderCompletionBarcodeModel.listWeighingRecordModels.OrderBy(cns => cns.ChannelNo_Sort))
                            {
                                if (item.PrintError == 2)   //物料称量数量
                                {
                                    switch (row)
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
                                                // Columns 1 to 3 fill the current cell and move one
                                                // column right.
                                                case 3://当前行第一至第三列
                                                    printWord = printErrorService.printWords.Where(name => name.Key == "Row" + row + column).FirstOrDefault();
                                                    if (printWord != null)
                                                    {
                                                        printWord.Content = "[" + item.ChannelNo_Sort + "]" + (double)(item.WeighingValue * 1000) + " g";
                                                    }
                                                    column++;
                                                    break;
                                                // Column 4 fills the last cell of the row and wraps
                                                // to column 1 of the next row. For example, after
                                                // four placed records the fifth goes to "Row21" and
                                                // the sixth to "Row22".
                                                case 4://当前行第四列
                                                    printWord = printErrorService.printWords.Where(name => name.Key == "Row" + row + column).FirstOrDefault();
                                                    if (printWord != null)
                                                    {
                                                        printWord.Content = "[" + item.ChannelNo_Sort + "]" + (double)(item.WeighingValue * 1000) + " g";
                                                    }
                                                    column = 1;
                                                    row++;
                                                    break;
                                            }
                                            break;
                                        // After 20 placed records, row becomes 6. Any further
                                        // PrintError 2 records land here and are left off the
                                        // label.
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    // The label prints even when the model's record list is null, in which case
                    // only the cleared, empty fields go out.
                    printErrorService.TSCBarcodePrint();
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e);
            }
        }
        /// <summary>
        /// 获取称重模块实时重量
        /// </summary>
        private void GetRealTimeWeighing()
        {
            try
            {
                // Finds the "ScaleValue" device in the "RealTimeWeighing" group. A missing group
                // makes FirstOrDefault return null, and the next access throws. The outer catch
                // then logs it, and no polling task starts.
                Device RealTimeWeighing = deviceService.listGroups.Where(g => g.Name == "RealTimeWeighing").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "ScaleValue").FirstOrDefault();
                // The polling loop has no exit, so this task runs for the life of the process.
                // Each call to this method starts another such loop.
                Task task = new Task(() =>
                {
                    while (true)
                    {
                        // A read is issued only while IsGetRTW is false. The loop sets it to true
                        // before reading, so the next read waits until the flag is false again;
                        // until then the loop only sleeps 500 ms per pass.
                        if (!SystemSetting.IsGetRTW)
                        {
                            SystemSetting.IsGetRTW = true;
                            Thread.Sleep(500);
                            try
                            {
                                // Read errors are caught inside the loop so that one failure does
                                // not end polling. The flag stays true after a failure.
                                deviceService.fpRead.RTMethod(1, RealTimeWeighing.IO_Address, ConvertDisposeWeighing.WeighingDataTypeStr);
                            }
                            catch (Exception e)
                            {
                                Log.GetIns().WriteErrorLog(e);
                            }
                            
                        }
                        else
                        {
                            Thread.Sleep(500);
                        }
                    }
                });
                task.Start();

            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e);
            }
        }

        /// <summary>
        /// 对获取的数据进行解析
        /// </summary>
        private void FpRealTimeWeighing_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Handles a dictionary of read results keyed by address. The twelve even addresses
            // DD02400 to DD02422 map in order to scales NO_1 to NO_12, and any other key is
            // ignored.
            try
            {
                foreach (string key in pointValue.Keys)
                {
                    switch (key)
                    {
                        case "DD02400":
                            // The converted value is turned into text, parsed as a decimal and
                            // divided by 10. A converted value of 1234, for example, stores 123.4.
                            // A parse failure jumps to the catch, so keys not yet handled in this
                            // dictionary are skipped.
                            RealTimeValue_2412.RealTimeWeighing.NO_1 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02402":
                            RealTimeValue_2412.RealTimeWeighing.NO_2 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02404":
                            RealTimeValue_2412.RealTimeWeighing.NO_3 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02406":
                            RealTimeValue_2412.RealTimeWeighing.NO_4 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02408":
                            RealTimeValue_2412.RealTimeWeighing.NO_5 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02410":
                            RealTimeValue_2412.RealTimeWeighing.NO_6 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02412":
                            RealTimeValue_2412.RealTimeWeighing.NO_7 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02414":
                            RealTimeValue_2412.RealTimeWeighing.NO_8 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02416":
                            RealTimeValue_2412.RealTimeWeighing.NO_9 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02418":
                            RealTimeValue_2412.RealTimeWeighing.NO_10 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02420":
                            RealTimeValue_2412.RealTimeWeighing.NO_11 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;
                        case "DD02422":
                            RealTimeValue_2412.RealTimeWeighing.NO_12 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]) + "") / 10;
                            break;

                    }
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e);
            }       
        }
        /// <summary>
        /// 称重区实时重量和称重模块异常
        /// </summary>
        private void GetRealTimeMeasurement()
        {
            try
            {
                // A missing group throws at the next line. The catch logs it, and no task starts.
                Group RealTimeMesurementGroup = deviceService.listGroups.Where(n => n.Name == "RealTimeWeighing_Mesurement").FirstOrDefault();
                int count = RealTimeMesurementGroup.listDevices.Count;
                // The device addresses are copied once, in the group's device order. Devices added
                // to the group later are not polled by this task.
                string[] strArr = new string[count];
                int index = 0;
                foreach (Device d in RealTimeMesurementGroup.listDevices)
                {
                    if (index < count)
                    {
                        strArr[index] = d.IO_Address;
                        index++;
                    }
                }
                //离散地址放到子线程去读
                Task task = new Task(() =>
                {
                    // Also an endless loop, but with the opposite flag sense: reads run only while
                    // IsMeasurement is true, and the flag is cleared before the reads.
                    while (true)
                    {
                        if (SystemSetting.IsMeasurement)
                        {
                            SystemSetting.IsMeasurement = false;
                            Thread.Sleep(500);
                            try
                            {
                                foreach (string address in strArr)
                                {
                                    // Each address is read as one bool. listMeasurementStates must
                                    // already hold at least as many entries as the group has
                                    // devices. Otherwise the indexer throws, and the rest of that
                                    // pass is skipped.
                                    bool adValue= deviceService.fpRead.SingleValue<bool>(address);

                                    // LastIndexOf gives the position of the last copy of an
                                    // address. If an address appears twice, both reads go to the
                                    // later slot and the earlier slot is left as it was.
                                    SystemSetting.listMeasurementStates[strArr.ToList().LastIndexOf(address)] = adValue ? "true" : "false";                                   
                                }
                               
                                // The second pass reads every address again and writes by plain
                                // position. bool.ToString gives "True" or "False", so after a full
                                // pass each slot holds the capitalized form.
                                for (int i = 0; i < strArr.Length; i++)
                                {
                                    bool adValue = deviceService.fpRead.SingleValue<bool>(strArr[i]);
                                  
                                    SystemSetting.listMeasurementStates[i] = adValue.ToString();
                                }
                            }
                            catch (Exception e)
                            {
                                // Errors are logged and the loop continues. IsMeasurement stays
                                // false until it is set again.
                                Log.GetIns().WriteErrorLog(e);
                            }
                        }
                        else
                        {
                            Thread.Sleep(500);
                        }
                    }
                });
                task.Start();
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e);
            }
        }
    }
}
