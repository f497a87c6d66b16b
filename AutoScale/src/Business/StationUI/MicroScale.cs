/*
 * Drives the PLC handshakes of a micro-scale station for recipe download and production-data
 * upload. WriteFormulaDetail sends each recipe field of the newest queued schedule to the PLC as
 * scaled double words and records each target address in listFormulas. The write-complete handler
 * sets isFormula once every address is acknowledged, then updates the work order, runs the
 * download device action and clears the download handshake bits. The upload path starts when the
 * PLC reports every handshake point set, writes the upload bits ON and, on acknowledgement,
 * fetches the weighing data. Each write method polls its own flag for about three seconds and
 * re-sends from a BackgroundWorker if the matching completion handler has not set it; the shared
 * arrLog field is rebuilt by whichever method logs next.
 */
#pragma warning disable 1591

namespace AutoScale.Business.StationUI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using Common.Device;
    using Common.SystemClass; 
    using BLL.Forms;
    using Model;
    using global::Common;
    using DeviceService;
    using AutoScale.Business.PropertyUI;

    /// <summary>
    /// Interaction logic for MicroScale.xaml
    /// </summary>
    public partial class MicroScale : UserControl
    {
        #region 下载配方 下载称量配方--工单下载
        /// <summary>
        /// 开始写入 Formula
        /// </summary>
        private void WriteFormulaDetail()
        {
            try
            {
                // Cleared before sending so that only an acknowledgement of this round, set in
                // FpDownLoad_WriteSeriesDataComplete, can end the wait below; each retry clears it
                // again.
                isFormula = false;
                ScaleSchedulingNotify scaleEnd;
                // The newest schedule is the last element of the queue, not its head. When the
                // queue is empty, a blank schedule with empty recipe lists is enqueued so the loop
                // below still runs, and each field then writes an empty array.
                if (qScaleSchedulingModels.Count > 0)
                {
                    scaleEnd = qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1);
                }
                else
                {
                    scaleEnd = new ScaleSchedulingNotify();
                    scaleEnd.listFormulaModels = new List<FormulaModel>();
                    scaleEnd.listOutsideFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.Enqueue(scaleEnd);
                }

                // listFormulas holds the addresses awaiting acknowledgement and is rebuilt on
                // every attempt, so entries from an earlier try don't count. If no group is named
                // Formula, groupFormula is null and the foreach throws into the outer catch.
                listFormulas.Clear();
                Group groupFormula = deviceService.listGroups.Where(n => n.Name == "Formula").FirstOrDefault();
                foreach (Device device in groupFormula.listDevices)
                {
                    // Devices whose Title matches none of the six cases are skipped and never
                    // added to listFormulas, so they are never waited for.
                    switch (device.Title)
                    {
                        case "SetValue":
                            // Each value is scaled by 10000 and floored, keeping four decimals as
                            // an integer: 1.23456 becomes 12345.6, then 12345, then the string
                            // "12345", which int.Parse reads back and Convert10To16 renders with
                            // width 8 for the double-word write. A scaled value outside the int
                            // range makes int.Parse throw, ending this attempt in the catch.
                            var setValue = scaleEnd.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.SetValue * 10000).ToString()).ToArray();
                            this.FpDownLoadSetValue.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.SetDWord, device.IO_Address, Array.ConvertAll(setValue, v => Function.GetIns().Convert10To16(int.Parse(v), 8)));
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + device.IO_Address + " 长度" + device.Length + "    " + setValue.Length + "  值" + string.Join(",", setValue) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillScaleCommunication);
                            // Marks this address as pending; FpDownLoad_WriteSeriesDataComplete
                            // sets ISWeighing to true when the PLC acknowledges it.
                            listFormulas.Add(new WeighingModel()
                            {
                                IO_Address = device.IO_Address,
                                ISWeighing = false
                            });
                            break;
                        case "Speed2":
                            // Same scaling and double-word write as SetValue, applied to Speed2
                            // through FpDownLoadSpeed2.
                            var speed2 = scaleEnd.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.Speed2 * 10000).ToString()).ToArray();
                            this.FpDownLoadSpeed2.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.SetDWord, device.IO_Address, Array.ConvertAll(speed2, v => Function.GetIns().Convert10To16(int.Parse(v), 8)));
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + device.IO_Address + " 长度" + device.Length + "    " + speed2.Length + "  值" + string.Join(",", speed2) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillScaleCommunication);
                            listFormulas.Add(new WeighingModel()
                            {
                                IO_Address = device.IO_Address,
                                ISWeighing = false
                            });
                            break;
                        case "Speed3":
                            // Same scaling and write, applied to Speed3 through FpDownLoadSpeed3.
                            var speed3 = scaleEnd.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.Speed3 * 10000).ToString()).ToArray();
                            this.FpDownLoadSpeed3.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.SetDWord, device.IO_Address, Array.ConvertAll(speed3, v => Function.GetIns().Convert10To16(int.Parse(v), 8)));
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + device.IO_Address + " 长度" + device.Length + "    " + speed3.Length + "  值" + string.Join(",", speed3) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillScaleCommunication);
                            listFormulas.Add(new WeighingModel()
                            {
                                IO_Address = device.IO_Address,
                                ISWeighing = false
                            });
                            break;
                        case "Inch":
                            // Same scaling and write, applied to Inch through FpDownLoadInch.
                            var inch = scaleEnd.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.Inch * 10000).ToString()).ToArray();
                            this.FpDownLoadInch.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.SetDWord, device.IO_Address, Array.ConvertAll(inch, v => Function.GetIns().Convert10To16(int.Parse(v), 8)));
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + device.IO_Address + " 长度" + device.Length + "    " + inch.Length + "  值" + string.Join(",", inch) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillScaleCommunication);
                            listFormulas.Add(new WeighingModel()
                            {
                                IO_Address = device.IO_Address,
                                ISWeighing = false
                            });
                            break;
                        case "Drop":
                            // Same scaling and write, applied to Drop through FpDownLoadDrop.
                            var drop = scaleEnd.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.Drop * 10000).ToString()).ToArray();
                            this.FpDownLoadDrop.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.SetDWord, device.IO_Address, Array.ConvertAll(drop, v => Function.GetIns().Convert10To16(int.Parse(v), 8)));
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + device.IO_Address + " 长度" + device.Length + "    " + drop.Length + "  值" + string.Join(",", drop) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillScaleCommunication);
                            listFormulas.Add(new WeighingModel()
                            {
                                IO_Address = device.IO_Address,
                                ISWeighing = false
                            });
                            break;
                        case "Overproof":
                            // Same scaling and write, applied to Overproof through
                            // FpDownLoadOverproof.
                            var overproof = scaleEnd.listFormulaModels.Select(scaleEndFM => Math.Floor(scaleEndFM.Overproof * 10000).ToString()).ToArray();
                            this.FpDownLoadOverproof.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.SetDWord, device.IO_Address, Array.ConvertAll(overproof, v => Function.GetIns().Convert10To16(int.Parse(v), 8)));
                            arrLog = new ArrayList();
                            arrLog.Add(StationName + "  " + device.IO_Address + " 长度" + device.Length + "    " + overproof.Length + "  值" + string.Join(",", overproof) + "   Send");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillScaleCommunication);
                            listFormulas.Add(new WeighingModel()
                            {
                                IO_Address = device.IO_Address,
                                ISWeighing = false
                            });
                            break;
                    }
                }

                // Polls isFormula every 100 ms for at most 30 checks (i runs 0 to 29, since 29 *
                // 100 < 3000 but 30 * 100 is not), so the wait lasts about three seconds. The flag
                // is checked before each sleep, so a flag set during the last sleep is caught only
                // by the test after the wait.
                Action action = () =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {

                        if (isFormula)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                };
                // Wait blocks the calling thread until the polling task ends, so this method does
                // not return before success or timeout.
                using (var task = new Task(action))
                {
                    task.Start();
                    task.Wait();
                }

                // On timeout every series write is sent again from a BackgroundWorker. There is no
                // retry limit, so this repeats roughly every three seconds until all addresses are
                // acknowledged; the current call returns right after starting the worker.
                if (!isFormula)
                {
                    using (var dworker = new BackgroundWorker())
                    {
                        dworker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            this.WriteFormulaDetail();
                        };
                        dworker.RunWorkerCompleted += (s, o) =>
                        {


                        };
                        dworker.RunWorkerAsync();
                    }

                }
                else
                {
                    return;
                }
            }

            catch (Exception ex)
            {
                // Any exception, such as a failed lookup or parse, ends this attempt here with
                // only a log entry; no retry is scheduled from this path.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }

        /// <summary>
        /// 写入完成
        /// </summary>
        private void FpDownLoad_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Runs once for each acknowledged series write; the written points and values are
                // logged first.
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + key + " " + pointValue[key]);
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillScaleCommunication);
                // The pending entry is found by comparing its IO_Address with sender; if none
                // matches, nothing is marked and every address stays as it was.
                WeighingModel weighingModel = listFormulas.Where(lf => lf.IO_Address == sender).FirstOrDefault();
                if (weighingModel != null)
                {
                    weighingModel.ISWeighing = true;
                }
                // Only when no pending entry remains does the download count as finished; setting
                // isFormula then ends the wait in WriteFormulaDetail.
                if (listFormulas.Where(iw => iw.ISWeighing == false).Count() == 0)
                {
                    isFormula = true;
                    // The work-order updates have their own try, so a database error is logged
                    // while the handshake still goes on to DownloadDeviceRun and UpdateQueue.
                    try
                    {
                        if (qScaleSchedulingModels.Count > 0)
                        {
                            // Uses the newest queued schedule, the same one whose recipe was sent;
                            // an empty WorkOrderNo skips both updates. UpdateWorkOrderState gets
                            // state 2, and for the first batch (CurrentBatch == 1)
                            // BucketStockWorkOrder is also called with 0.
                            if (qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo != "")
                            {
                                var resultb = b_WorkOrder.UpdateWorkOrderState(qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo, 2);
                                if (qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).CurrentBatch == 1)
                                {
                                    b_WorkOrder.BucketStockWorkOrder(qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo, 0);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
                    }
                    // arrLog still holds the point lines from above, so the action-detail log
                    // receives them together with this message.
                    arrLog.Add("配方下载完成 ");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillActionDetail);
                    // The device action that starts clearing the download handshake runs before
                    // UpdateQueue.
                    DownloadDeviceRun();
                    UpdateQueue();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }

        /// <summary>
        /// PLC交握OFF
        /// </summary>
        private void DownloadDeviceRun()
        {
            try
            {
                // Without RNDownloadDevice the sequence stops here: no device action runs, so
                // WriteFpDownLoadOFF is not reached through RNDownloadDevice_DeviceActionComplete.
                if (RNDownloadDevice != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方下载PLC 交握OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillActionDetail);
                    RNDownloadDevice.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }

        /// <summary>
        /// PLC交握OFF Complete
        /// </summary>
        private void RNDownloadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("配方下载 PLC 交握OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillActionDetail);
                // Resets the download handshake bits once the device action reports completion.
                WriteFpDownLoadOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }

        /// <summary>
        /// 开始写入 OFF
        /// </summary>
        private void WriteFpDownLoadOFF()
        {
            try
            {
                // Cleared before the write so that only this round's acknowledgement ends the wait
                // below.
                isDownLoadOFF = false;
                // Both devices come from the group named Interaction. A missing group or title
                // yields null, and reading IO_Address then throws into the catch, which ends the
                // attempt without retry.
                Device InDownLoad = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(t => t.Title == "INDownLoad").FirstOrDefault();
                Device DownLoadComplete = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(t => t.Title == "DownLoadComplete").FirstOrDefault();
                // Both bits are written to 0 in one mixed write;
                // FpDownLoadOFF_WriteMixedDataComplete acknowledges it.
                this.FpDownLoadOFF.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.SetBit, new string[,] {
                        {InDownLoad.IO_Address, "0"},
                        {DownLoadComplete.IO_Address, "0"},
                    });

                // Same three-second poll as in WriteFormulaDetail, here on isDownLoadOFF.
                Action action = () =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {

                        if (isDownLoadOFF)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                };
                using (var task = new Task(action))
                {
                    task.Start();
                    task.Wait();
                }

                // If unacknowledged, the OFF write is re-sent from a BackgroundWorker, with no
                // retry limit.
                if (!isDownLoadOFF)
                {
                    using (var dworker = new BackgroundWorker())
                    {
                        dworker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            this.WriteFpDownLoadOFF();
                        };
                        dworker.RunWorkerCompleted += (s, o) =>
                        {


                        };
                        dworker.RunWorkerAsync();

                    }

                }
                else
                {
                    return;
                }
            }

            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }

        /// <summary>
        /// 写入完成 OFF
        /// </summary>
        private void FpDownLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The flag is set before any logging, so a failure in the logging below cannot
                // keep WriteFpDownLoadOFF retrying.
                isDownLoadOFF = true;
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    // Returned values are converted from hexadecimal text to decimal for the log.
                    arrLog.Add(StationName + "  " + key + " OFF 返回值 " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillScaleCommunication);

                // The same arrLog, still holding the returned values, is written again to the
                // action-detail log with this message appended.
                arrLog.Add("配方下载确认信号(或复归) OFF ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillActionDetail);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }
        #endregion

        #region 上传工单生产资料

        /// <summary>
        /// PLC 数据上传Signal  Handshake DeviceChange=》写入FCS上传交握 ON
        /// </summary>
        /// <param name="DeviceValue"></param>
        private void RMMUploadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC上传资料有改变");
                foreach (string key in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + key + " " + DeviceValue[key]);
                }
                // Keeps the points whose value equals the numeric value of
                // UpLoadSignal_Handshake.上传交握, written as a decimal string.
                var query = from d in DeviceValue
                            where d.Value == ((int)UpLoadSignal_Handshake.上传交握).ToString()
                            select d;
                // The upload starts only when every reported point has that value; an empty
                // DeviceValue also passes, since 0 equals 0.
                if (query.Count() == DeviceValue.Count)
                {
                    // In manual mode the method returns at once, so this round's change lines are
                    // not written to the communication log either.
                    if (runningType == RunningType.Manual) return;

                    arrLog.Add("上传信号 ON ");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillActionDetail);
                    WriteFpUpLoadON();
                }
                // Reached for partial changes too. When the ON write ran, the list written here
                // also holds the ON message.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillScaleCommunication);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }

        /// <summary>
        /// 上传交握 ON
        /// </summary>
        private void WriteFpUpLoadON()
        {
            try
            {
                // Cleared before the write so that only FpUpLoadON_WriteMixedDataComplete for this
                // round can end the wait.
                isFpUpLoadON = false;
                // Looks up INUpLoad and UpLoadComplete in the Interaction group; a null lookup
                // throws into the catch and ends this attempt without retry.
                Device INUpLoad = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(t => t.Title == "INUpLoad").FirstOrDefault();
                Device UpLoadComplete = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                // Both bits are set to 1 in one mixed write, acknowledged by
                // FpUpLoadON_WriteMixedDataComplete.
                this.FpUpLoadON.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.SetBit, new string[,] {
                        {INUpLoad.IO_Address, "1"},
                        {UpLoadComplete.IO_Address, "1"},
                    });

                // Same three-second poll, here on isFpUpLoadON.
                Action action = () =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {

                        if (isFpUpLoadON)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                };
                using (var task = new Task(action))
                {
                    task.Start();
                    task.Wait();
                }

                // If unacknowledged, the ON write is re-sent from a BackgroundWorker, with no
                // retry limit.
                if (!isFpUpLoadON)
                {
                    using (var dworker = new BackgroundWorker())
                    {
                        dworker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            this.WriteFpUpLoadON();
                        };
                        dworker.RunWorkerCompleted += (s, o) =>
                        {


                        };
                        dworker.RunWorkerAsync();

                    }

                }
                else
                {
                    return;
                }
            }

            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }

        /// <summary>
        /// 写入完成 ON
        /// </summary>
        private void FpUpLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The flag is set first, ending the poll in WriteFpUpLoadON, and GetWeighingData
                // runs before the log lines are built, so a logging failure cannot block either.
                isFpUpLoadON = true;
                GetWeighingData();
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    // Returned values are converted from hexadecimal text to decimal for the log.
                    arrLog.Add(StationName + "  " + key + "  ON 返回值   " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillScaleCommunication);

                // The same arrLog, still holding the returned values, goes to the action-detail
                // log with this message appended.
                arrLog.Add("开始获取上传资料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillActionDetail);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }


        /// <summary>
        /// PLC交握OFF
        /// </summary>
        private void UploadDeviceRun()
        {
            try
            {
                // Same guard as DownloadDeviceRun: without RNUploadDevice no device action starts.
                if (RNUploadDevice != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("数据上传PLC 交握OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillActionDetail);
                    RNUploadDevice.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }
        /// <summary>
        /// PLC交握OFF Complete
        /// </summary>
        private void RNUploadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("数据上传 PLC 交握OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FillActionDetail);
                // Hands over to WriteFpUpLoadOFF once the upload device action reports completion.
                WriteFpUpLoadOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.FillScaleError);
            }
        }
        #endregion
    }
}

#pragma warning restore 1591
