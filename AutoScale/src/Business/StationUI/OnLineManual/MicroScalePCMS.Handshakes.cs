/*
 * Drives the recipe download and data upload handshakes between one scale station and its PLC.
 * WriteFormulaDetail scales the formula fields of the newest scheduling entry and writes each
 * field to the address of its device in the "Formula" group. Its completion handler marks each
 * address as done; once none is pending, it updates the work order, runs RNDownloadDevice and
 * calls UpdateQueue, and WriteFpDownLoadOFF later clears the Interaction download signals. When
 * INUpLoad changes to "1" outside manual mode, WriteFpUpLoadON sets the upload signals, and its
 * completion starts GetWeighingData. Each write method clears a flag, waits up to 3 s for its
 * completion handler to set it, and otherwise runs itself again on a BackgroundWorker, so the
 * cycle stops only when a handler sets that flag.
 */
using AutoScale.Business.Common;
using AutoScale.Business.Common.Device;
using AutoScale.Business.Common.SystemClass;
using AutoScale.BLL.Forms;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using DeviceService;
#region 上位机方式
namespace AutoScale.Business.StationUI.OnLineManual
{
    public partial class MicroScalePCMS : UserControl
    {
        private void WriteFormulaDetail()
        {
            try
            {
                // isFormula is cleared first, and only FpDownLoad_WriteSeriesDataComplete sets it
                // back, when every tracked address has been confirmed; until then the wait below
                // keeps running.
                isFormula = false;
                ScaleSchedulingNotify scaleSchedulingModel;
                // Uses the newest entry, the last one enqueued, without removing it; with an empty
                // queue an entry with empty formula lists is enqueued, so every series written
                // below is empty.
                if (qScaleSchedulingModels.Count > 0)
                {
                    scaleSchedulingModel = qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1);
                }
                else
                {
                    scaleSchedulingModel = new ScaleSchedulingNotify();
                    scaleSchedulingModel.listFormulaModels = new List<FormulaModel>();
                    scaleSchedulingModel.listOutsideFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.Enqueue(scaleSchedulingModel);
                }

                // listFormulas holds one pending entry per written address and is rebuilt on every
                // attempt, so completions are counted against the entries of the current round.
                listFormulas.Clear();

                // If no group is named "Formula", grm is null and the loop throws; the outer catch
                // logs it and no retry is started.
                Group grm = deviceService.listGroups.Where(n => n.Name == "Formula").FirstOrDefault();
                foreach (Device item in grm.listDevices)
                {
                    // Titles other than the six parameter names are skipped and get no tracking
                    // entry, so they never hold up completion.
                    switch (item.Title)
                    {
                        case "SetValue":
                            // Each value is multiplied by 10000 and floored, e.g. SetValue 1.23456
                            // gives 12345.6, floored to 12345, which is then passed to
                            // Convert10To16 with width 8. A scaled value that does not parse as an
                            // int makes int.Parse throw, ending this attempt in the outer catch
                            // without a retry.
                            string[] strSetValue = scaleSchedulingModel.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.SetValue * 10000).ToString()).ToArray();
                            // The array holds one converted value per formula model, in list
                            // order, written with CommandCode.WR starting at the device's
                            // IO_Address.
                            FpDownLoadSetValue.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WR, item.IO_Address, (strSetValue.Select(v => Function.GetIns().Convert10To16(int.Parse(v), 8))).ToArray());
                            arrLog = new ArrayList();
                            // The log line puts the configured device length next to the number of
                            // values sent, so the two can be compared in the log.
                            arrLog.Add(StationName + "  " + item.IO_Address + " 长度" + item.Length + "    " + strSetValue.Length + "  值" + string.Join(",", strSetValue) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownLoadUp);
                            // Registered as unconfirmed; FpDownLoad_WriteSeriesDataComplete sets
                            // ISWeighing when the matching write reports back.
                            listFormulas.Add(new WeighingModel { IO_Address = item.IO_Address, ISWeighing = false });
                            break;
                        // Speed2, Speed3, Inch, Drop and Overproof follow the same scale, floor,
                        // convert, write, log and track steps as SetValue, each through its own
                        // FpDownLoad object.
                        case "Speed2":
                            string[] strSpeed2 = scaleSchedulingModel.listFormulaModels.Select(scaleEndFM =>Math.Floor(scaleEndFM.Speed2 * 10000).ToString()).ToArray();
                            FpDownLoadSpeed2.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WR, item.IO_Address, (strSpeed2.Select(v => Function.GetIns().Convert10To16(int.Parse(v), 8))).ToArray());
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + item.IO_Address + " 长度" + item.Length + "    " + strSpeed2.Length + "  值" + string.Join(",", strSpeed2) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownLoadUp);
                            listFormulas.Add(new WeighingModel { IO_Address = item.IO_Address, ISWeighing = false });
                            break;
                        case "Speed3":
                            string[] strSpeed3 = scaleSchedulingModel.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.Speed3 * 10000).ToString()).ToArray();
                            FpDownLoadSpeed3.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WR, item.IO_Address, (strSpeed3.Select(v => Function.GetIns().Convert10To16(int.Parse(v), 8))).ToArray());
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + item.IO_Address + " 长度" + item.Length + "    " + strSpeed3.Length + "  值" + string.Join(",", strSpeed3) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownLoadUp);
                            listFormulas.Add(new WeighingModel { IO_Address = item.IO_Address, ISWeighing = false });
                            break;
                        case "Inch":
                            string[] strInch = scaleSchedulingModel.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.Inch * 10000).ToString()).ToArray();
                            FpDownLoadInch.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WR, item.IO_Address, (strInch.Select(v => Function.GetIns().Convert10To16(int.Parse(v), 8))).ToArray());
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + item.IO_Address + " 长度" + item.Length + "    " + strInch.Length + "  值" + string.Join(",", strInch) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownLoadUp);
                            listFormulas.Add(new WeighingModel { IO_Address = item.IO_Address, ISWeighing = false });
                            break;
                        case "Drop":
                            string[] strDrop = scaleSchedulingModel.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.Drop * 10000).ToString()).ToArray();
                            FpDownLoadDrop.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WR, item.IO_Address, (strDrop.Select(v => Function.GetIns().Convert10To16(int.Parse(v), 8))).ToArray());
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + item.IO_Address + " 长度" + item.Length + "    " + strDrop.Length + "  值" + string.Join(",", strDrop) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownLoadUp);
                            listFormulas.Add(new WeighingModel { IO_Address = item.IO_Address, ISWeighing = false });
                            break;
                        case "Overproof":
                            string[] strOverproof = scaleSchedulingModel.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.Overproof * 10000).ToString()).ToArray();
                            FpDownLoadOverproof.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WR, item.IO_Address, (strOverproof.Select(v => Function.GetIns().Convert10To16(int.Parse(v), 8))).ToArray());
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + item.IO_Address + " 长度" + item.Length + "    " + strOverproof.Length + "  值" + string.Join(",", strOverproof) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownLoadUp);
                            listFormulas.Add(new WeighingModel { IO_Address = item.IO_Address, ISWeighing = false });
                            break;
                        default: break;
                    }
                }

                // Polls isFormula every 100 ms for at most 30 rounds (j from 0 to 29), so the wait
                // lasts about 3 s; Task.Wait blocks the calling thread for that whole time.
                Task task = new Task(() =>
                {
                    int j = 0;
                    while (j * 100 < 3000)
                    {
                        if (isFormula)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        j++;
                    }
                });
                try
                {
                    task.Start();
                    task.Wait();
                }
                finally
                {
                    if (task != null) ((IDisposable)task).Dispose();
                }

                // Without confirmation the whole method runs again on a BackgroundWorker thread,
                // which resets the flag and rewrites every series; this repeats until a round is
                // confirmed.
                if (!isFormula)
                {
                    // Adding this null handler attaches nothing, so no completion callback runs
                    // after the retry.
                    RunWorkerCompletedEventHandler Worker_RunWorkerCompleted = null;
                    using (BackgroundWorker bw = new BackgroundWorker())
                    {
                        bw.DoWork += delegate (object send, DoWorkEventArgs args)
                        {
                            WriteFormulaDetail();
                        };
                        bw.RunWorkerCompleted += Worker_RunWorkerCompleted;
                        bw.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing group or a parse error, is only logged; the flag
                // stays false, but no further retry is queued from here.
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Handles a completed series write: logs the returned points, marks the matching address
        /// as confirmed and, once no address is pending, finishes the download stage.
        /// </summary>
        private void FpDownLoad_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                foreach (var item in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + item + " " + pointValue[item]);
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownLoadUp);
                // The sender's string must equal a tracked IO_Address plus "_L" or "_H"; any other
                // sender marks nothing, yet the all-confirmed check below still runs.
                WeighingModel weighingModel = listFormulas.Where(iw => iw.IO_Address + "_L" == sender.ToString() || iw.IO_Address + "_H" == sender.ToString()).FirstOrDefault();
                if (weighingModel != null)
                {
                    weighingModel.ISWeighing = true;
                }
                // With two tracked addresses, the first completion leaves one false entry and does
                // nothing more; the second brings the count to 0 and runs the finishing steps. An
                // empty listFormulas also passes this check on any completion.
                if (listFormulas.Where(iw => iw.ISWeighing == false).Count() == 0)
                {
                    // Setting isFormula ends the polling wait in WriteFormulaDetail and stops its
                    // retries.
                    isFormula = true;

                    #region 修改工单状态为“已投入过”
                    // A failure while updating the work order is logged here and does not stop the
                    // download from being finished below.
                    try
                    {
                        // Only the newest queue entry is used: state 2 is written when its
                        // WorkOrderNo is not empty, and BucketStockWorkOrder with 0 is also called
                        // when it is the first batch (CurrentBatch 1).
                        if (qScaleSchedulingModels.Count > 0)
                        {
                            //获取当前称的调度单
                            if (qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo != "")
                            {
                                b_WorkOrder.UpdateWorkOrderState(qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo, 2);
                                if (qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).CurrentBatch == 1)
                                {
                                    b_WorkOrder.BucketStockWorkOrder(qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo, 0);
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex);
                    }
                    #endregion
                    // arrLog still holds the point lines added above, so the FpDownOFF log
                    // receives them together with this completion line.
                    arrLog.Add("配方下载完成 ");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownOFF);
                     // Starts the download device action before refreshing the queue;
                     // RNDownloadDevice_DeviceActionComplete continues with WriteFpDownLoadOFF
                     // when it is raised.
                     DownloadDeviceRun();
                    UpdateQueue();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 配方下载 运行
        /// </summary>
        private void DownloadDeviceRun()
        {
            try
            {
                // With no RNDownloadDevice set, nothing runs and the OFF step is not reached from
                // here.
                if (RNDownloadDevice != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方下载PLC 交握OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownOFF);
                    RNDownloadDevice.DeviceAction();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// 配方下载 执行完成
        /// </summary>
        private void RNDownloadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("配方下载 PLC 交握OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownOFF);
                // Moves on to clearing the Interaction download signals.
                WriteFpDownLoadOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        #region 配方结束
        /// <summary>
        /// 配方结束
        /// </summary>
        private void WriteFpDownLoadOFF()
        {
            try
            {
                // Cleared before writing, so the wait below ends only once
                // FpDownLoadOFF_WriteMixedDataComplete sets it again.
                isDownLoadOFF = false;
                // Both devices are found by Title in the "Interaction" group; a missing group or
                // device throws and is logged by the outer catch without a retry.
                Device item_INDownLoad = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "INDownLoad").FirstOrDefault();
                Device item_DownLoadComplete = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "DownLoadComplete").FirstOrDefault();
                // One WM write sets both signals to "0", passed as address and value pairs in a
                // two-column array.
                FpDownLoadOFF.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WM, new string[,] {
                        { item_INDownLoad.IO_Address,"0" },  //配方下载确认信号
                    {item_DownLoadComplete.IO_Address,"0" },//配方下载完成信号
                });
                // Same wait as in WriteFormulaDetail: isDownLoadOFF is checked every 100 ms for
                // about 3 s.
                Task task = new Task(() =>
                {
                    int j = 0;
                    while (j * 100 < 3000)
                    {
                        if (isDownLoadOFF)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        j++;
                    }
                });
                try
                {
                    task.Start();
                    task.Wait();
                }
                finally
                {
                    if (task != null) ((IDisposable)task).Dispose();
                }

                // If the write is not confirmed, it is repeated on a BackgroundWorker until a
                // round is confirmed.
                if (!isDownLoadOFF)
                {
                    RunWorkerCompletedEventHandler Worker_RunWorkerCompleted = null;
                    using (BackgroundWorker bw = new BackgroundWorker())
                    {
                        bw.DoWork += delegate (object send, DoWorkEventArgs args)
                        {
                            WriteFpDownLoadOFF();
                        };
                        bw.RunWorkerCompleted += Worker_RunWorkerCompleted;
                        bw.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void FpDownLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The flag is set before logging, so the waiting loop is released even if the
                // logging below throws.
                isDownLoadOFF = true;

                arrLog = new ArrayList();
                foreach (var item in pointValue.Keys)
                {
                    // Each returned value goes through Convert16To10 before it is logged.
                    arrLog.Add(StationName + "  " + item + " OFF 返回值 " + Function.GetIns().Convert16To10(pointValue[item]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownLoadUp);
                // Adds a line to the same list, so the FpDownOFF log repeats the point lines
                // already written to FpDownLoadUp.
                arrLog.Add("配方下载确认信号(或复归) OFF ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownOFF);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 通知称体数据上传
        /// <summary>
        /// 称体上传信号改变事件
        /// </summary>
        /// <param name="DeviceValue"></param>
        private void RMMUploadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC上传资料有改变");
                foreach (var item in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + item + " " + DeviceValue[item]);
                }
                // Selects the changed entries whose key is the INUpLoad address and whose value is
                // the string "1". Because dictionary keys are unique, the counts below match only
                // when DeviceValue is exactly that one entry, or when it is empty, in which case
                // both counts are 0 and the upload still starts.
                var b = DeviceValue.Where(key => key.Key == deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(t => t.Title == "INUpLoad").FirstOrDefault().IO_Address && key.Value == "1");

                if (b.Count() == DeviceValue.Count)
                {
                    // In manual running mode the handshake is skipped, and returning here also
                    // skips the FpDownLoadUp log write at the end.
                    if (runningType == RunningType.Manual) return;
                    arrLog.Add("上传信号 ON ");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownOFF);
                    // WriteFpUpLoadON blocks this handler for up to 3 s per attempt, so the change
                    // log below is written only after it returns.
                    WriteFpUpLoadON();
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownLoadUp);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        #region     执行上传信号ON

        /// <summary>
        /// 上传信号ON
        /// </summary>
        private void WriteFpUpLoadON()
        {
            try
            {

                // Same pattern as WriteFpDownLoadOFF, but it writes "1" to INUpLoad and
                // UpLoadComplete; only FpUpLoadON_WriteMixedDataComplete sets isFpUpLoadON.
                isFpUpLoadON = false;
                Device item_INUpLoad = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "INUpLoad").FirstOrDefault();
                Device item_UpLoadComplete = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                FpUpLoadON.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WM, new string[,] {
                        { item_INUpLoad.IO_Address,"1" },
                    {item_UpLoadComplete.IO_Address,"1" },
                });
                // Waits about 3 s at most, checking the flag every 100 ms.
                Task task = new Task(() =>
                {
                    int j = 0;
                    while (j * 100 < 3000)
                    {
                        if (isFpUpLoadON)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        j++;
                    }
                });
                try
                {
                    task.Start();
                    task.Wait();
                }
                finally
                {
                    if (task != null) ((IDisposable)task).Dispose();
                }

                // Unconfirmed writes are repeated on a BackgroundWorker until one is confirmed.
                if (!isFpUpLoadON)
                {
                    RunWorkerCompletedEventHandler Worker_RunWorkerCompleted = null;
                    using (BackgroundWorker bw = new BackgroundWorker())
                    {
                        bw.DoWork += delegate (object send, DoWorkEventArgs args)
                        {
                            WriteFpUpLoadON();
                        };
                        bw.RunWorkerCompleted += Worker_RunWorkerCompleted;
                        bw.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);

            }
        }
        private void FpUpLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The flag is set first, releasing the wait in WriteFpUpLoadON, and
                // GetWeighingData is started before the returned points are logged.
                isFpUpLoadON = true;
                GetWeighingData();

                arrLog = new ArrayList();
                foreach (var item in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + item + "  ON 返回值   " + Function.GetIns().Convert16To10(pointValue[item]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownLoadUp);
                // As in the OFF handler, the point lines are written again into the FpDownOFF log
                // together with this line.
                arrLog.Add("开始获取上传资料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownOFF);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 数据上传 运行
        /// </summary>
        private void UploadDeviceRun()
        {
            try
            {
                // Without RNUploadDevice nothing is started.
                if (RNUploadDevice != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("数据上传PLC 交握OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownOFF);
                    RNUploadDevice.DeviceAction();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 数据上传 执行完成
        /// </summary>
        private void RNUploadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("数据上传 PLC 交握OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FpDownOFF);
                // Continues the upload stage by clearing its signals through WriteFpUpLoadOFF.
                WriteFpUpLoadOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion



        #endregion
    }
}
#endregion
