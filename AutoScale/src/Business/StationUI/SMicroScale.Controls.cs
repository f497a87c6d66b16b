/*
 * Partial code of the SMicroScale station control that sets its state, drives the PLC through
 * Fatek serial-bit writes, records weighings and finishes batches. The MState dependency property
 * feeds the state that btnStart_Click switches on to run, reset, pause or resume the station. The
 * PLC writes share one pattern: clear a flag, write, poll up to a time limit for the matching
 * completion handler to set the flag, and retry in the background if it never does. Batch
 * completion updates the work order list, can export a CSV, and shows a dialog on the UI thread
 * before a final message. Static fields hold the scheduling queue, work commands and the run mode
 * for every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.ComponentModel;
using System.Data;

using AutoScale.BLL.Forms;
using AutoScale.DAL.SQLServerDAL;
using AutoScale.Model;

using Common;
using System.Threading;
using System.Windows.Controls;
using DeviceService;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.Common;
using AutoScale.Business;
using AutoScale.Business.PropertyUI;
using LogType = Common.Log.LogType;


namespace AutoScale.Business.StationUI
{
	public partial class SMicroScale : UserControl
	{
        #region 自定义属性

        /// <summary>
        /// Registered under the name "MState" with a default of StateMachine.IDLE. The callback
        /// casts the owner back to SMicroScale and copies each new value into that instance's
        /// MState member, so bindings and styles that set the property reach the control's own
        /// state.
        /// </summary>
        public static readonly DependencyProperty xStateMachine = DependencyProperty.Register("MState", typeof(StateMachine), typeof(SMicroScale),
            new PropertyMetadata(StateMachine.IDLE, new PropertyChangedCallback(
                        (DependencyObject p, DependencyPropertyChangedEventArgs args) =>
                        {
                            SMicroScale host = (SMicroScale)p;
                            host.MState = (StateMachine)args.NewValue;
                        })));

        #endregion

        /// <summary>
        /// Static, so every SMicroScale instance in the process sees the same queue, list, metering
        /// mode and run type.
        /// </summary>
        public static Queue<ScaleSchedulingNotify> qScaleSchedulingModels = new Queue<ScaleSchedulingNotify>();
        public static List<WorkCommandModel> listWorkCommandModels = new List<WorkCommandModel>();
        public static MeteringControl meteringControl = MeteringControl.MeteringDefault;
        /// <summary>
        /// Starts as AUTO. AutoManualMode reads it to pick which pair of bits to write, and
        /// btnManual_Click opens the manual dialog only when it is Manual.
        /// </summary>
        public static RunningType runningType = RunningType.AUTO;

        #region 调度

        /// <summary>
        /// Custom add/remove accessors store handlers in manualRefreshHandler, the same field that btnManual_Click
        /// invokes when the manual dialog raises its own refresh.
        /// </summary>
        public event ManualRefresh manualRefresh
        {
            // Handlers are kept in manualRefreshHandler. That is the same field btnManual_Click
            // calls when the manual dialog raises its own refresh, so subscribers here receive
            // those refreshes.
            add
            {
                ManualRefresh mr;
                ManualRefresh mro;
                // Lock-free subscribe: the combined delegate is written only if manualRefreshHandler still holds
                // the value read at the start of the pass; if another thread changed it in
                // between, the loop rereads and tries again, so no concurrent subscription is
                // lost.
                do
                {
                    mr = manualRefreshHandler;
                    mro = (ManualRefresh)Delegate.Combine(mr, value);
                }
                while (mr != Interlocked.CompareExchange(ref manualRefreshHandler, mro, mr));
            }
            // Mirrors add with Delegate.Remove. Removing the last handler leaves the field null,
            // and btnManual_Click checks for null before it calls.
            remove
            {
                ManualRefresh mr;
                ManualRefresh mro;
                do
                {
                    mr = manualRefreshHandler;
                    mro = (ManualRefresh)Delegate.Remove(mr, value);
                }
                while (mr != Interlocked.CompareExchange(ref manualRefreshHandler, mro, mr));
            }
        }

        #endregion

        #region UI相关

        /// <summary>
        /// 改变显示区域的面板
        /// </summary>
        /// <param name="isShowButton">0：显示Error button 1：显示start button 2：显示Manual button</param>
        /// <testAccount>20150122</testAccount>
        private void showButton(int isShowButton)
        {
            try
            {
                // Each case gives one of the three grid columns a width of 1* and collapses the
                // other two to 0*, so only that column's content shows. For example, 2 shows
                // column 1 (the manual button). Any value other than 0, 1 or 2 leaves the layout
                // as it is.
                switch (isShowButton)
                {
                    case 0:
                        // Dispatcher.Invoke runs the width change on the UI thread, so callers on
                        // worker threads can use this method. The caller waits until the change is
                        // applied.
                        LayoutBody.Dispatcher.Invoke(new Action(() =>
                        {
                            LayoutBody.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                        }));
                        break;
                    case 1:
                        LayoutBody.Dispatcher.Invoke(new Action(() =>
                        {
                            LayoutBody.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Star);
                        }));
                        break;
                    case 2:
                        LayoutBody.Dispatcher.Invoke(new Action(() =>
                        {
                            LayoutBody.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Star);
                        }));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }
        }

        #endregion

        #region TcpTxRx

        /// <summary>
        /// PLC调整报警灯--ON
        /// </summary>
        public void PCAlarmON()
        {
            try
            {
                // The flag is cleared before the write, so only a completion that arrives after
                // this write can end the wait below.
                isPCAlarmON = false;
                // Looks up the device titled "PCAlarm" in the "Interaction" device group.
                var de = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCAlarm")
                    .FirstOrDefault();
                if (de != null)
                {
                    // Fills one "1" for each bit the device spans. A device of Length 3 writes
                    // {"1","1","1"} starting at its IO_Address.
                    string[] strValues = new string[de.Length];
                    for (int i = 0; i < strValues.Length; i++)
                    {
                        strValues[i] = "1";
                    }
                       ((FatekProtocolYH)FpPCAlarmON).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteSerialBit,
                    de.IO_Address, strValues);
                }
                else
                {
                    // With no PCAlarm device the flag is set at once, so the wait ends on its
                    // first check and no retry is started.
                    isPCAlarmON = true;
                }


                // Polls the flag 50 times at 100 ms (5000 / 100), so it waits at most about 5
                // seconds and stops early once the flag is true. Task.Wait blocks the calling
                // thread for that whole time.
                using (var task = new Task(() =>
                {
                    for (int i = 0; i < 5000 / 100; i++)
                    {
                        if (isPCAlarmON)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                    task.Dispose();
                }

                // If no completion came within the window, PCAlarmON runs again on a
                // BackgroundWorker. That repeats the write and the 5-second wait, and it keeps
                // repeating until a completion sets isPCAlarmON.
                if (!isPCAlarmON)
                {
                    RunWorkerCompletedEventHandler completed = null;

                    using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                    {
                        backgroundWorker.DoWork += (send, args) =>
                        {
                            PCAlarmON();
                        };

                        // The completed handler removes itself once the worker finishes.
                        backgroundWorker.RunWorkerCompleted += completed = (send, args) =>
                        {
                            backgroundWorker.RunWorkerCompleted -= completed;
                        };

                        backgroundWorker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }
        }


        /// <summary>
        /// Runs when the ON write completes. It records the alarm as on in SRealTimeValue, sets
        /// isPCAlarmON to end PCAlarmON's wait, and logs the change. arrLog is a shared field that
        /// each call replaces.
        /// </summary>
        private void FpPCAlarmON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            SRealTimeValue.MachineAlarm.PCAlarm = true;

            isPCAlarmON = true;
            arrLog = new ArrayList();
            arrLog.Add("PCAlarm ON");
            Log.GetIns().WriteReadmeLog(arrLog, LogType.wrtByMicroScale);
        }


        /// <summary>
        /// PLC调整报警灯--OFF
        /// </summary>
        public void PCAlarmOFF()
        {
            try
            {
                // Works like PCAlarmON but writes "0" to every bit and waits on isPCAlarmOFF. That
                // flag is set by FpPCAlarmOFF_WriteSeriesDataComplete or, when no PCAlarm device
                // exists, right away.
                isPCAlarmOFF = false;

                var de = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCAlarm")
                    .FirstOrDefault();
                if (de != null)
                {
                    string[] strValues = new string[de.Length];
                    for (int i = 0; i < strValues.Length; i++)
                    {
                        strValues[i] = "0";
                    }
                       ((FatekProtocolYH)FpPCAlarmOFF).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteSerialBit,
                    de.IO_Address, strValues);
                }
                else
                {
                    isPCAlarmOFF = true;
                }


                using (var task = new Task(() =>
                {
                    for (int i = 0; i < 5000 / 100; i++)
                    {
                        if (isPCAlarmOFF)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                    task.Dispose();
                }

                // Without a completion in about 5 seconds, the whole OFF write is retried in the
                // background until it is confirmed.
                if (!isPCAlarmOFF)
                {
                    RunWorkerCompletedEventHandler completed = null;

                    using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                    {
                        backgroundWorker.DoWork += (send, args) =>
                        {
                            PCAlarmOFF();
                        };

                        backgroundWorker.RunWorkerCompleted += completed = (send, args) =>
                        {
                            backgroundWorker.RunWorkerCompleted -= completed;
                        };

                        backgroundWorker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }
        }


        /// <summary>
        /// Counterpart of the ON handler. It sets PCAlarm to false, sets isPCAlarmOFF to release
        /// PCAlarmOFF's wait, and logs.
        /// </summary>
        private void FpPCAlarmOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            SRealTimeValue.MachineAlarm.PCAlarm = false;

            isPCAlarmOFF = true;
            arrLog = new ArrayList();
            arrLog.Add("PCAlarm OFF");
            Log.GetIns().WriteReadmeLog(arrLog, LogType.wrtByMicroScale);
        }
        #endregion
        /// <summary>
        /// 更新剩余工单状态
        /// </summary>
        private void UpdateRestWorkOrderNo()
        {
            try
            {
                // Passes an empty order number and state 1 to b_WorkOrder.UpdateWorkOrderState.
                // Exceptions are logged and not rethrown.
                bool blPorcess = b_WorkOrder.UpdateWorkOrderState("", 1);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }
        }

        #region 防呆相关

        /// <summary>
        /// 防呆GUI监控--> ON
        /// </summary>
        /// <param name="strValue"></param>
        private void FoolProofing(string strValue)
        {
            try
            {
                // Cleared before the write so that FpFoolProofing_WriteSeriesDataComplete can
                // signal that this write finished.
                isFoolProofing = false;
                // Writes the single value strValue to the IO_Address of the "Interaction" device
                // titled "FoolProofing".
                var de = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "FoolProofing")
                    .FirstOrDefault();
                  ((FatekProtocolYH)FpFoolProofing).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteSerialBit,
                  de.IO_Address, new string[] { strValue });
                
                // The wait is shorter than the alarm writes: at most 30 checks at 100 ms, about 3
                // seconds.
                using (var task = new Task(() =>
                {
                    for (int i = 0; i < 3000 / 100; i++)
                    {
                        if (isFoolProofing)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();

                    task.Wait();
                }

                // If no completion arrived, the retry calls AutoManualWrite with the same value
                // rather than running FoolProofing again, so it goes through that method's write
                // path.
                if (!isFoolProofing)
                {
                    try
                    {
                        RunWorkerCompletedEventHandler completed = null;

                        using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                        {
                            backgroundWorker.DoWork += (send, args) =>
                            {
                                AutoManualWrite(new string[] { strValue });
                            };

                            backgroundWorker.RunWorkerCompleted += completed = (send, args) =>
                                {
                                    backgroundWorker.RunWorkerCompleted -= completed;
                                };

                            backgroundWorker.RunWorkerAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }

        }


        /// <summary>
        /// Sets isFoolProofing to end FoolProofing's wait. It then logs each returned point key
        /// with its value passed through Convert16To10, prefixed by the station name.
        /// </summary>
        private void FpFoolProofing_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isFoolProofing = true;
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    arrLog.Add(StationName + " 防呆 " + key + " " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, LogType.wrtfoolProofing);

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }
        }

        #endregion

        #region 称重数据业务处理

        /// <summary>
        /// 称重数据表记录产生
        /// </summary>
        private void AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // All database work runs on this worker, so the caller returns at once.
                BackgroundWorker backgroundWorker = new BackgroundWorker();

                backgroundWorker.DoWork += (o, args) =>
                {
                    // Pauses 200 ms before reading MState. While the state is Ready, no record is
                    // written.
                    System.Threading.Thread.Sleep(200);
                    if (MState == StateMachine.Ready)
                    {

                    }
                    else
                    {
                        // Doubling single quotes keeps the box number inside the SQL string
                        // literal, so O'B becomes O''B. A null box number is queried as an empty
                        // string.
                        string sql = "SELECT TOP 1 * FROM View_WEIGHINGRECORD WHERE BOXNO='" + (workOrderCompletionBarcodeModel.boxNumber ?? "").Replace("'", "''") + "'";
                        var ws = new T_WeighingRecord().SelectList(sql);
                        // The query asks for TOP 1. Ordering by time then picks the earliest of
                        // whatever rows come back.
                        var lastReocrd = ws.OrderBy(t => t.time).FirstOrDefault();
                        // A record is added only when an earlier record exists and its hour,
                        // minute and second differ from MixtureTime. The date is ignored, so
                        // 10:05:30 on two different days counts as a match and nothing is added. A
                        // box with no earlier record also gets no new record.
                        if (lastReocrd != null && !(lastReocrd.time.Hour == workOrderCompletionBarcodeModel.MixtureTime.Hour && lastReocrd.time.Minute == workOrderCompletionBarcodeModel.MixtureTime.Minute
                            && lastReocrd.time.Second == workOrderCompletionBarcodeModel.MixtureTime.Second))
                        {

                            new T_WeighingRecord().AddREC(workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.WorkTaskNo,
                                workOrderCompletionBarcodeModel.boxNumber);
                        }

                    }
                };
                // Exceptions thrown inside DoWork come back here as args.Error and are logged. The
                // outer catch only covers setting up the worker.
                backgroundWorker.RunWorkerCompleted += (o, args) =>
                {
                    if (args.Error != null)
                    {
                        Log.GetIns().WriteErrorLog(args.Error, LogType.errByApplicationProgram);
                    }
                };

                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }
        }

        /// <summary>
        /// 批次完成
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        private void WorkOrderBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                //如果进度条不为空，调度器显示标志位改变
                if (pickComplete != null)
                {
                    // Does nothing unless pickComplete is set.
                    RunWorkerCompletedEventHandler completed = null;

                    using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                    {
                        backgroundWorker.DoWork += (send, args) =>
                        {
                            // Pauses 200 ms before reading the pick results.
                            System.Threading.Thread.Sleep(200);
                            //更新称重单明细配量结果
                            string baseInfoCompleteStr = "";
                            // Finds the command whose b_WorkOrderListSort matches the completed
                            // list number. Its position idx is reused later to update the same
                            // entry on the UI thread.
                            var wordersComplete = listWorkOrderCommandsAndFormulaModels.Where(t => t.b_WorkOrderListSort == workOrderCompletionBarcodeModel.workOrderListNo).FirstOrDefault();
                            int idx = listWorkOrderCommandsAndFormulaModels.IndexOf(wordersComplete);
                            // Builds a comma-separated summary with, in order: work order no, list
                            // no, net, real total, discrepancy rate, work unit, stuffing no,
                            // stuffing date, handover time, barcode print and mixture time. Both
                            // the completion text box and the print dialog show this string.
                            baseInfoCompleteStr = workOrderCompletionBarcodeModel.WorkOrderNo + "," + workOrderCompletionBarcodeModel.workOrderListNo + "," + wordersComplete.strNET + "," +
                                wordersComplete.strREALTOTAL + "," + wordersComplete.DiscrepancyRate + "," + wordersComplete.WorkUnitNo + "," + wordersComplete.strSTUFFINGNO +
                                "," + wordersComplete.strSTUFFINGDATE + "," + wordersComplete.strHANDOVERTIME + "," + wordersComplete.BARCODEPRINT + "," + wordersComplete.MIXTURETIME;
                            WorkOrderListModel wolm = listWorkOrderCommandsAndFormulaModels[idx].WorkOrderListModel;
                            string resultStr = wolm.PickCommodityResult;
                            // The trailing "|" is removed from the local copy before splitting, so
                            // the last entry is not an empty string.
                            if (resultStr.EndsWith("|"))
                            {
                                resultStr = resultStr.Substring(0, resultStr.Length - 1);
                            }
                            string[] resultStrs = resultStr.Split('|');
                            // Only entries not already in the stored list are appended. For
                            // example, "A|B" plus results [B, C] becomes "A|B|C". The merged list
                            // is then saved through T_WorkOrderList.Update.
                            foreach (var str in pickComplete.returnPickResult)
                            {
                                if (!resultStrs.Contains(str))
                                {
                                    if (wolm.PickCommodityResult.Length > 0)
                                    {
                                        wolm.PickCommodityResult = wolm.PickCommodityResult + "|" + str;
                                    }
                                    else
                                    {
                                        wolm.PickCommodityResult = str;
                                    }
                                }
                            }

                            new T_WorkOrderList().Update(wolm);
                            // The UI work runs through Dispatcher.Invoke, which blocks this worker
                            // until the dialog at the end is closed. Because of that, the A0265
                            // message in the completed handler appears only after PrintCompleteDia
                            // is dismissed.
                            base.Dispatcher.Invoke(new Action(() =>
                            {
                                listWorkOrderCommandsAndFormulaModels[idx].WorkOrderListModel.realTotal = pickComplete.RealTotal;
                                listWorkOrderCommandsAndFormulaModels[idx].WorkOrderListModel.FaultToleranceValue = pickComplete.FaultToleranceValue;
                                if (pickComplete.anatomyWeighingRecordModels.Count > 0)
                                {

                                    //新建一个数据表
                                    DataTable dt = new DataTable();
                                    dt = pickComplete.anatomyWeighingRecordModels.ToDataTable();

                                    // A CSV is written only when anatomy weighing records exist.
                                    // Its name is the printBarcode_zh prefix plus a yyyyMMddHHmmss
                                    // timestamp, e.g. prefix_20240101123000.csv, in the configured
                                    // output path.
                                    string filename = PrintingDocumentType.printBarcode_zh + "_" + DateTime.Now.ToString(@"yyyyMMddHHmmss").ToString() + ".csv";
                                    listWorkOrderCommandsAndFormulaModels[idx].DetailExportPoint.SaveDir(ConfigJudge.GetOutputPrintCsvPath(Mtd.OutputPrintCsvPath), dt, filename);

                                }
                                completeInfo.SetTxt(baseInfoCompleteStr);
                                PrintCompleteDia printComplete = new PrintCompleteDia();
                                printComplete.StrCompleteInfo = baseInfoCompleteStr;
                                printComplete.ShowDialog();
                            }));

                        };

                        // Removes itself, then logs any exception from the work and skips the
                        // success message when there was one.
                        backgroundWorker.RunWorkerCompleted += completed = (send, args) =>
                        {
                            backgroundWorker.RunWorkerCompleted -= completed;
                            if (args.Error != null)
                            {
                                Log.GetIns().WriteErrorLog(args.Error, LogType.errByApplicationProgram);
                                return;
                            }
                            // Shown after the work finishes without error; the message text comes from
                            // application resource A0265.
                            System.Windows.MessageBox.Show(Application.Current.FindResource("A0265").ToString());
                        };

                        backgroundWorker.RunWorkerAsync();
                    }
                }

            }
            #region catch
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }
            #endregion
        }



        #endregion

        #region 按钮相关

        /// <summary>
        /// 自动手动按钮
        /// </summary>
        /// <returns>0：null 1：Manual 2：AUTO</returns>
        public int AutoManualMode()
        {
            try
            {
                // The mode can change only while the station is IDLE. In any other state, and on
                // an exception, the method returns 0 and writes nothing.
                if (RunningState == StateMachine.IDLE)
                {
                    string[] strValues;

                    // In AUTO it writes {"0","1"} and returns 2; otherwise it writes {"1","0"} and
                    // returns 1. runningType itself is not changed here.
                    if (runningType == RunningType.AUTO)
                    {
                        strValues = new string[2] { "0", "1" };
                        AutoManualWrite(strValues);
                        return 2;
                    }
                    else
                    {
                        strValues = new string[2] { "1", "0" };
                        AutoManualWrite(strValues);
                        return 1;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
                return 0;
            }
        }

        #endregion

        #region 加载卸载方法
        public void UserControlUnloaded()
        {
            try
            {
                // Only logs the exit entry; it releases nothing.
                arrLog = new ArrayList();
                arrLog.Add("程序退出");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.wrtByMicroScale);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }
        }
        #endregion


        #region UI相关事件

        //SizeChanged事件
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Rescales the button fonts each time the control's size changes.
            initUI(e.NewSize);
        }

        private void initUI(Size s)
        {
            try
            {
                double width = s.Width;
                double height = s.Height;
                // A non-positive width or height, as during collapse or before the first layout,
                // leaves the fonts as they are.
                if (width <= 0 || height <= 0) return;
                // The font size follows the height: a 50-pixel-high control gives 50 / 2.5 = 20
                // for all three buttons.
                this.btnStart.FontSize = height / 2.5;
                this.btnManual.FontSize = height / 2.5;
                this.btnError.FontSize = height / 2.5;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }

        }

        #endregion

        #region 启动方法
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // While empty-bucket check mode is active, the start button shows message A0025
                // and does nothing else, whatever the state.
                if (ConfigJudge.GetEmptyBucketCheckScaleMode(Mtd.EmptyBucketCheckScaleMode))
                {
                    MessageBox.Show(Application.Current.FindResource("A0025").ToString());
                    return;
                }

                // One button drives the cycle. IDLE starts the run, Ready resets, RUNNING pauses
                // and Pause resumes. Error and other states are ignored.
                switch (RunningState)
                {
                    case StateMachine.IDLE:
                        EncryptDogMtd encryptDogMtd = new EncryptDogMtd();
                        // The run starts only if the EncryptDogMtd check leaves EncryptDogState
                        // true.
                        encryptDogMtd.WORunEncryptDogCheck();
                        if (!encryptDogMtd.EncryptDogState) return;

                        // SystemRun runs on a task so the click handler returns at once. Its
                        // result is not used.
                        var task = new Task(() =>
                        {
                            var a = SystemRun();
                        });
                        task.Start();
                        break;
                    case StateMachine.Ready:
                        SystemReset();
                        break;
                    case StateMachine.RUNNING:
                        PauseON();
                        break;
                    case StateMachine.Pause:
                        PauseOFF();
                        break;
                    case StateMachine.Error:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }
        }
        #endregion
        private void btnTrue_Click(object sender, RoutedEventArgs e)
        {

            
        }

        private void btnFalse_Click(object sender, RoutedEventArgs e)
        {

            
        }

        private void btnManual_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The manual dialog opens only when the shared runningType is Manual; in AUTO a
                // click has no effect.
                if (SMicroScale.runningType == RunningType.Manual)
                {
                    mm = new ManualMode();
                    // Each click builds a new ManualMode and forwards its manualRefresh to the
                    // handlers subscribed through this control's manualRefresh event. Exceptions
                    // from those handlers are logged here.
                    mm.manualRefresh += (obj) =>
                    {
                        try
                        {
                            if (manualRefreshHandler != null)
                            {
                                manualRefreshHandler(obj);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
                        }
                    };
                    // ShowDialog is modal, so this handler returns only after the manual window
                    // closes.
                    mm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.errByApplicationProgram);
            }
        }

        private void btnError_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SetIdleState()
        {
            // Goes through MState, the same member the MState dependency property callback
            // updates.
            MState = StateMachine.IDLE;
        }
    }
}
