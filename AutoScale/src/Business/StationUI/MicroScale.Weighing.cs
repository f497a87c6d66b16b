/*
 * Stores per-channel weighing values into the scale scheduling models, fills and sends label print
 * jobs for a finished weighing and for a failed one, and starts background reads of real-time
 * scale values and flags. Incoming values flow into shared state: qScaleSchedulingModels, the word
 * and code lists of printService and printErrorService, and the RealTimeValue.RealTimeWeighing
 * object. The two Get methods only start a device read on a separate task. The two completion
 * handlers parse a dictionary of point keys to strings. Every method logs any exception as a
 * station error and swallows it, so callers never see a failure.
 */
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Threading.Tasks;
using UserAuthority;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// 秤台显示
    /// </summary>
    public partial class MicroScale : UserControl
    {

        /// <summary>
        /// 根据秤台Sort获取秤台值
        /// </summary>
        /// <param name="ChannelNo_Sort"></param>
        private void GetWeighingValue(int ChannelNo_Sort, int indexScale, string strChannelNo, decimal WeighingValue)
        {
            // Any exception, such as one from ElementAt or the list operations, is logged and
            // swallowed, so the caller gets no signal that the value was not stored.
            try
            {
                // Guard: an indexScale at or beyond the count of qScaleSchedulingModels makes the
                // whole call a no-op; with 3 models, index 3 stores nothing.
                if (qScaleSchedulingModels.Count > indexScale)
                {
                    // The formula list is created on first use so that the lookup and the Add
                    // below never run on a null list.
                    if (qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels == null)
                    {
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels = new 
                            List<FormulaModel>();
                    }
                    // fm is only used to choose between updating and appending; the entry itself
                    // is not changed through it.
                    FormulaModel fm = qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Where(w => w.ChannelNo_Sort == ChannelNo_Sort).FirstOrDefault();
                    if (fm != null)
                    {

                        // Every entry with the matching ChannelNo_Sort is updated, not just the
                        // first, so if duplicates exist they all receive the new channel number
                        // and value.
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.ForEach(f =>
                        {
                            if (f.ChannelNo_Sort == ChannelNo_Sort)
                            {
                                f.ChannelNo = strChannelNo;
                                f.WeighingValue = WeighingValue;
                            }
                        });
                    }
                    else
                    {
                        // This is the first value for this ChannelNo_Sort on this scale, so a new
                        // entry is appended and the list grows by one per distinct sort key.
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Add(new FormulaModel()
                        {
                            ChannelNo = strChannelNo,
                            ChannelNo_Sort = ChannelNo_Sort,
                            WeighingValue = WeighingValue
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.StationError);
            }
        }


        /// <summary>
        /// 打印Barcode
        /// </summary>
        /// <param name="strWorkOrderNO">工单号</param>
        /// <param name="Batch">批号</param>
        /// <param name="FormulaName">配方名称或者产品名称</param>
        /// <param name="WeighingWeight">重量</param>
        /// <param name="barcode"> 条码编号</param>
        /// <param name="workOrderCompletionBarcodeModel">工单完成实体</param>
        private void PrintBarcode(string strWorkOrderNO, string Batch, string FormulaName, double WeighingWeight, string barcode,WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {

            // Every failure, including one from the gb2312 lookup or from TSCBarcodePrint, is
            // logged and swallowed, so the caller continues as if printing had finished.
            try
            {
                // When label printing is turned off in the settings, nothing is filled and no
                // print job is sent.
                if (!SysteSetting.PrintBarcode)
                    return;
                // Without a print service nothing happens; with one, the job is sent even when
                // printWords or printCodes are null.
                if (printService != null)
                {
                    if (printService.printWords != null)
                    {
                        // Stays null when there is no completion model, its record list is empty,
                        // or no record has SetValue > 0. In that case MaterialNo and MaterialName
                        // are printed with their captions only.
                        WeighingRecordModel model = null;

                        if (workOrderCompletionBarcodeModel != null)
                        {
                            // Example: records with SetValue 0, 0 and 12 give the third record; if
                            // every SetValue is 0 or below, model stays null.
                            if (workOrderCompletionBarcodeModel.listWeighingRecordModels !=null&& workOrderCompletionBarcodeModel.listWeighingRecordModels.Count > 0)
                            {
                                //获取第一个设定值大于0的料号
                                 model = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(m => m.SetValue > 0).FirstOrDefault();
                            }

                        }
                        // Each word is filled in place; a word whose Key matches no case below
                        // keeps the Content it had from an earlier print, since nothing here
                        // clears it.
                        foreach (var word in printService.printWords)
                        {
                            #region TSC打印

                            var msg = word.Text;
                            // Text doubles as a resource key: if the application resources hold an
                            // entry under that key, its string becomes the caption, otherwise the
                            // raw Text is used verbatim.
                            var wordmsg = Application.Current.TryFindResource(msg) == null ? msg : Application.Current.TryFindResource(msg).ToString();
                            System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
                            byte[] array = utf8.GetBytes(wordmsg);
                            //utf编码后  文字信息
                            string strWord = utf8.GetString(array);

                            //gb2312编码后  文字信息
                            Encoding gb2312 = Encoding.GetEncoding("gb2312");
                            // The gb2312 encoding fetched just above must be available to the
                            // runtime; if it is not, the catch ends the method before
                            // TSCBarcodePrint, so no label is printed.
                            byte[] bytes = Encoding.Convert(utf8, gb2312, array);
                            string gbWord = gb2312.GetString(bytes);
                            // Only this resource-based caption is printed; each case below appends
                            // its value directly to it with no separator.
                            string barTitleWord = wordmsg;

                            // Keys are matched exactly and case-sensitively.
                            switch (word.Key)
                            {
                                case "WorkCommand":
                                  
                                    word.Content = barTitleWord + strWorkOrderNO;
                                    break;
                                case "Batch":
                                   
                                    word.Content = barTitleWord + Batch;
                                    break;
                                case "FormulaName":
                                  
                                        word.Content = barTitleWord + FormulaName;
                                    break;
                                case "MaterialPackageWeight":
                                   
                                        // The weight uses default double formatting followed by a
                                        // space and g, so 125.5 gives the caption plus "125.5 g".
                                        word.Content = barTitleWord + WeighingWeight.ToString() + " g";
                               
                                    break;
                                case "MachineName":
                                  
                                        word.Content = barTitleWord + SysteSetting.MachineID;

                                    break;
                                case "WeighingTime":
                                    // Weighing time and the expiry below both take DateTime.Now at
                                    // the moment of filling and use the current culture's default
                                    // format.
                                    word.Content = barTitleWord + DateTime.Now.ToString();
                                    break;
                                case "EffectiveTime":
                                    // Expiry is fixed at seven days after the moment the label is
                                    // filled.
                                    word.Content = barTitleWord + DateTime.Now.AddDays(7).ToString();
                                    break;
                                case "MaterialNo":
                                    // With model null this field still prints, holding only its
                                    // caption.
                                    word.Content = barTitleWord + (model != null ? model.MaterialNo : "");
                                    break;
                                case "MaterialName":
                                    word.Content = barTitleWord + (model != null ? model.MaterialName : "");
                                    break;
                            }
                            #endregion
                        }

                    
                    }

                    // Without printCodes the job still prints, with text only.
                    if (printService.printCodes != null)
                    {
                        // Every barcode element gets the same barcode value.
                        printService.printCodes.ForEach(c => c.Code = barcode);
                    }

                    // Sends the job with the contents filled above.
                    printService.TSCBarcodePrint();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.StationError);
            }
        }


        /// <summary>
        /// 打印失败的Barcode
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        private void PrintErrorBarcode(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            // Exceptions are logged and swallowed; a null completion model makes the access to
            // listWeighingRecordModels throw, so nothing is printed.
            try
            {
                if (!SysteSetting.PrintBarcode)
                    return;
                if (printErrorService != null)
                {
                    if (printErrorService.printWords != null)
                    {
                        //清空基本值
                        printErrorService.printWords.ForEach(c=>c.Content = "");
                        // If the record list is null, the words cleared just above are printed as
                        // they are, so the label shows no values.
                        if (workOrderCompletionBarcodeModel.listWeighingRecordModels != null)
                        {
                            //工单
                            var item = printErrorService.printWords.Where(name => name.Key == "WorkCommand").FirstOrDefault();
                            if (item != null)
                            {
                                // The caption is the raw Text, with no resource lookup as in
                                // PrintBarcode.
                                string listBarTitleWord = item.Text;//要显示的文字
                                item.Content = listBarTitleWord + workOrderCompletionBarcodeModel.WorkOrderNo;
                            }

                            //批号
                            item = printErrorService.printWords.Where(name => name.Key == "Batch").FirstOrDefault();
                            if (item != null)
                            {
                                string listBarTitleWord = item.Text;//要显示的文字
                                item.Content = listBarTitleWord + workOrderCompletionBarcodeModel.Batch;
                            }

                            //误差信息
                            item = printErrorService.printWords.Where(name => name.Key == "RowError").FirstOrDefault();
                            if (item!=null)
                            {
                                // Only the first record with PrintError 1 is shown; its value is
                                // multiplied by 1000 and prefixed with AlarmStation, so 0.125
                                // gives AlarmStation plus "125 g". If no record has flag 1,
                                // RowError stays empty.
                                var weight = workOrderCompletionBarcodeModel.listWeighingRecordModels.Where(pe => pe.PrintError == 1).FirstOrDefault();
                                if (weight != null)
                                {
                                    item.Content =  workOrderCompletionBarcodeModel.AlarmStation+(Double)(weight.WeighingValue*1000)+" g";
                                }
                          
                            }

                            // Row and column walk a grid for records flagged PrintError 2, filling
                            // the words keyed "NO" + (column + (row - 1) * 5).
                            int row = 1, column = 1;//开启 
                            // Records are placed in ascending ChannelNo_Sort order, so grid
                            // position follows the channel sort, not list order.
                            foreach (var weight in workOrderCompletionBarcodeModel.listWeighingRecordModels.OrderBy(cns=>cns.ChannelNo_Sort))
                            {
                                // Records with any other PrintError value take no slot and do not
                                // advance the grid.
                                if (weight.PrintError == 2)
                                {
                                    // Rows 1 to 5 are filled; once row reaches 6, the default case
                                    // skips every later flagged record, so at most 20 records
                                    // appear.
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
                                                case 3:
                                                    // Columns 1 to 3 fill a slot and move one to the
                                                    // right; for example, row 2 column 1 gives the key
                                                    // NO6.
                                                    item = printErrorService.printWords.Where(r => r.Key == "NO" + (column + ((row - 1) * 5)).ToString()).FirstOrDefault();
                                                    if (item != null)
                                                    {
                                                        // The slot text is the channel sort in brackets,
                                                        // then the value times 1000 in g, so sort 7 with
                                                        // 0.05 gives "[7]50 g".
                                                        item.Content = "[" + weight.ChannelNo_Sort + "]" + (Double)(weight.WeighingValue*1000) + " g";
                                                    }
                                                    column++;
                                                    break;
                                                // Column 4 fills the last slot of the row and then
                                                // wraps to column 1 of the next row; row 1 uses NO1
                                                // to NO4 and row 2 starts at NO6.
                                                case 4:
                                                    item = printErrorService.printWords.Where(r => r.Key == "NO" + (column + ((row - 1) * 5)).ToString()).FirstOrDefault();
                                                    if (item != null)
                                                    {
                                                        item.Content = "[" + weight.ChannelNo_Sort + "]" + (Double)(weight.WeighingValue*1000) + " g";
                                                    }
                                                    column = 1;//重置循环
                                                    row++;
                                                    break;
                                                default:
                                                    break;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // Printing happens whenever the service exists, even if printWords was null or
                    // nothing was filled.
                    printErrorService.TSCBarcodePrint();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.StationError);
            }

        }



        /// <summary>
        /// 获取实时称重值
        /// </summary>
        private void GetRealTimeWeighing()
        {
            try
            {
                // Looks up the group named RealTimeWeighing and its device titled ScaleValue. A
                // missing group makes FirstOrDefault return null, so the listDevices access throws
                // and the catch logs it. A missing device passes null on to ReadSeries.
                Device RealTimeWeighing = deviceService.listGroups.Where(g => g.Name == "RealTimeWeighing").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "ScaleValue").FirstOrDefault();
                // ReadSeries runs on a task started here, and the method returns without waiting;
                // the try/catch covers only the lookup and the start, not exceptions thrown inside
                // ReadSeries.
                Task task = new Task(() => { ReadSeries(RealTimeWeighing); });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.StationError);
            }
        }

        /// <summary>
        /// 实时值完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpRealTimeWeighing_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // A conversion or parse failure stops the loop at that key; keys processed earlier
            // keep their new values, and later ones are not updated.
            try
            {

       
                // Each recognised key sets one of NO_1 to NO_10 on the shared
                // RealTimeValue.RealTimeWeighing object; unknown keys are ignored, and fields
                // whose keys are absent keep their previous values.
                foreach (string key in pointValue.Keys)
                {
                    switch (key)
                    {
                        case "DD02400":
                            // The value goes through Convert16To10, is turned into text, parsed as
                            // decimal and divided by 10, so a converted 1234 becomes 123.4; the
                            // same steps apply to every case below.
                            RealTimeValue.RealTimeWeighing.NO_1 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / 10;
                            break;
                        case "DD02402":
                            RealTimeValue.RealTimeWeighing.NO_2 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / 10;
                            break;
                        case "DD02404":
                            RealTimeValue.RealTimeWeighing.NO_3 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / 10;
                            break;
                        case "DD02406":
                            RealTimeValue.RealTimeWeighing.NO_4 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / 10;
                            break;
                        case "DD02408":
                            RealTimeValue.RealTimeWeighing.NO_5 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / 10;
                            break;
                        case "DD02410":
                            RealTimeValue.RealTimeWeighing.NO_6 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / 10;
                            break;
                        case "DD02412":
                            RealTimeValue.RealTimeWeighing.NO_7 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / 10;
                            break;
                        case "DD02414":
                            RealTimeValue.RealTimeWeighing.NO_8 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / 10;
                            break;
                        case "DD02416":
                            RealTimeValue.RealTimeWeighing.NO_9 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / 10;
                            break;
                        case "DD02418":
                            RealTimeValue.RealTimeWeighing.NO_10 = decimal.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / 10;
                            break;
                    }
                }

          
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.StationError);
            }
        }

        /// <summary>
        /// 获取实时称重标志
        /// </summary>
        private void GetRealTimeMeasurement()
        {
            try
            {
                // Uses the same group as GetRealTimeWeighing but the device titled Measurement;
                // lookup failures behave the same way.
                Device RealTimeMeasurement = deviceService.listGroups.Where(g => g.Name == "RealTimeWeighing").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "Measurement").FirstOrDefault();
                // Runs on a separate task without waiting, like GetRealTimeWeighing.
                Task task = new Task(() => { ReadSeries(RealTimeMeasurement); });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.StationError);
            }
        }

        /// <summary>
        /// 实时称重标志完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpRealTimeMeasurement_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // A null dictionary or a null value throws and is logged; flags set before the failure
            // keep their new state.
            try
            {

          
                // The twenty keys map in order to NO_Metering_1 through NO_Metering_20 on the
                // shared object; unknown keys are ignored, and absent ones leave their flag
                // unchanged.
                foreach (string key in pointValue.Keys)
                {
                    switch (key)
                    {
                        case "M0981":
                            // Only the exact string 1 sets the flag; any other text, such as 0, an
                            // empty string or " 1", clears it, and the same rule holds for every
                            // case below.
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_1 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_1 = false;
                            break;
                        case "M0982":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_2 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_2 = false;
                            break;
                        case "M0983":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_3 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_3 = false;
                            break;
                        case "M0984":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_4 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_4 = false;
                            break;
                        case "M0985":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_5 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_5 = false;
                            break;
                        case "M0986":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_6 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_6 = false;
                            break;
                        case "M0987":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_7 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_7 = false;
                            break;
                        case "M0988":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_8 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_8 = false;
                            break;
                        case "M0989":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_9 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_9 = false;
                            break;
                        case "M0990":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_10 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_10 = false;
                            break;
                        case "M0991":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_11 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_11 = false;
                            break;
                        case "M0992":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_12 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_12 = false;
                            break;
                        case "M0993":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_13 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_13 = false;
                            break;
                        case "M0994":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_14 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_14 = false;
                            break;
                        case "M0995":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_15 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_15 = false;
                            break;
                        case "M0996":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_16 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_16 = false;
                            break;
                        case "M0997":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_17 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_17 = false;
                            break;
                        case "M0998":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_18 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_18 = false;
                            break;
                        case "M0999":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_19 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_19 = false;
                            break;
                        case "M1000":
                            if (pointValue[key].ToString() == "1")
                                RealTimeValue.RealTimeWeighing.NO_Metering_20 = true;
                            else
                                RealTimeValue.RealTimeWeighing.NO_Metering_20 = false;
                            break;
                    }
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.StationError);
            }
        }

    }
}
