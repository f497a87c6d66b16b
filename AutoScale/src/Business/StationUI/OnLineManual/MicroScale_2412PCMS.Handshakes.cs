/*
 * Runs two PLC handshakes for this station: it downloads the current recipe's parameters into the
 * PLC, and it answers the PLC's upload signal so that weighing data can be read. Every PLC write
 * goes through a FatekProtocolYH instance, and its completion handler sets a shared flag
 * (isFormula, isDownLoadOFF or isFpUpLoadON). The method that wrote then blocks for about 3 s,
 * polling that flag, and reruns itself on a BackgroundWorker if the flag stays false, so writes
 * repeat until confirmed. On the download path, WriteFormulaDetail writes six parameter groups.
 * FpDownLoad_WriteSeriesDataComplete waits until each tracked group has answered, then calls
 * DownloadDeviceRun, and RNDownloadDevice_DeviceActionComplete leads to WriteFpDownLoadOFF, which
 * zeroes two Interaction bits. On the upload path, a change handler sets two other Interaction
 * bits to 1, and the ON completion calls GetWeighingData.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoScale.Business.Common;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.BLL.Forms;
using AutoScale.BLL;
using CustomControl;
using DeviceService;
using Common;
using System.Windows.Forms.DataVisualization.Charting;
using AutoScale.Business.StationUI.OnLineManual;

namespace AutoScale.Business.StationUI.OnLineManual
{
    public partial class MicroScale_2412PCMS : UserControl
    {
        #region 配方下载
        /// <summary>
        /// 下载配方 各参数写入PLC
        /// </summary>
        private void WriteFormulaDetail()
        {
            // Any exception in the six group writes, such as a group name that is not found
            // (FirstOrDefault gives null) or a non-numeric Port, goes to the catch below, which
            // logs it and ends this attempt without scheduling a retry.
            try
            {
                ScaleSchedulingNotify scaleSchedulingModel;
                // Reset before writing. FpDownLoad_WriteSeriesDataComplete sets it to true once
                // every tracked group has answered, and that ends the wait further down.
                isFormula = false;
                if (qScaleSchedulingModels.Count > 0)
                {
                    // ElementAt(Count - 1) reads the tail of the queue, the most recently enqueued
                    // item, not the head that Dequeue would return. The completion handler reads
                    // the same tail item for its work order update.
                    scaleSchedulingModel = qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1);
                }
                else
                {
                    // With nothing queued, an empty model is created. It is enqueued so that a
                    // retry and the completion handler find it through the same tail lookup. Its
                    // empty recipe list makes count 0, so each array is sized from device titles
                    // alone.
                    scaleSchedulingModel = new ScaleSchedulingNotify()
                    {
                        listFormulaModels = new List<FormulaModel>(),
                        listOutsideFormulaModels = new List<FormulaModel>()
                    };
                    qScaleSchedulingModels.Enqueue(scaleSchedulingModel);
                }
                // listFormulas gets one unconfirmed entry per group written below. It is rebuilt
                // on every attempt, so a retry starts again with no group confirmed.
                listFormulas.Clear();

                #region 下载 设定值
                // count is the minimum row count for each of the six arrays below.
                int count = scaleSchedulingModel.listFormulaModels.Count;
                // One row per recipe line or per device title, whichever is larger. Column 0 holds the PLC address and column 1 the value
                // to write. The row is chosen by the device title, not by loop order.
                Group objSetValueGroup = deviceService.listGroups.Where
                    (n => n.Name == "Formula_SetValue").FirstOrDefault();
                // Example: 4 recipe lines and titles 1..6 give 6 rows, while 5 recipe lines and
                // titles 1..3 give 5 rows. DefaultIfEmpty(0) keeps Max from throwing on a group
                // with no devices, leaving count as the size.
                string[,] strClearSetValue = new string[Math.Max(count, objSetValueGroup.listDevices.Select(d => int.Parse(d.Title)).DefaultIfEmpty(0).Max()), 2];
                // n_setvalue only marks the first device iterated; that device's address becomes
                // the group's entry in listFormulas.
                int n_setvalue = 0;
                foreach (AutoScale.Business.Common.SystemClass.Device device in objSetValueGroup.listDevices)
                {
                    AutoScale.Business.Common.SystemClass.Device dev = device;
                    // The value is looked up in the tail model's recipe lines by this device's
                    // title.
                    string writeValue = GetSetValue(scaleSchedulingModel.listFormulaModels, dev.Title);
                    // Titles are treated as 1-based indexes. Title "3" fills row 2. A title
                    // below 1 or not numeric throws and aborts the whole download. A title
                    // missing from the group leaves its row null.
                    strClearSetValue[int.Parse(dev.Title) - 1, 0] = dev.IO_Address;
                    strClearSetValue[int.Parse(dev.Title) - 1, 1] = writeValue;
                    // Only the first device iterated registers the group, so listFormulas holds at
                    // most one entry per group, up to six in all. Confirmations are matched
                    // against that one address.
                    if (n_setvalue == 0)
                    {
                        listFormulas.Add(new WeighingModel()
                        {
                            IO_Address = dev.IO_Address,
                            ISWeighing = false
                        });
                    }
                    n_setvalue++;
                    // arrLog is a field that every handler in this class reassigns, so each log
                    // call writes the list the field holds at that moment.
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add(StationName + " 下载配方【设定值】 " + dev.IO_Address + "  值" + writeValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);
                }
                ((FatekProtocolYH)FpDownLoadSetValue).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.COMMOND_WRITE, strClearSetValue);

                #endregion
                #region 下载 速度2
                // Same row rule and layout as the set-value block, applied to the Formula_Speed2
                // group and sent through its own protocol instance, FpDownLoadSpeed2.
                Group objSpeed2Group = deviceService.listGroups.Where
                        (n => n.Name == "Formula_Speed2").FirstOrDefault();
                // A fresh array is built for each group, so rows from the previous group never
                // carry over.
                strClearSetValue = new string[Math.Max(count, objSpeed2Group.listDevices.Select(d => int.Parse(d.Title)).DefaultIfEmpty(0).Max()), 2];
                n_setvalue = 0;
                foreach (AutoScale.Business.Common.SystemClass.Device device in objSpeed2Group.listDevices)
                {
                    AutoScale.Business.Common.SystemClass.Device dev = device;
                    string writeValue = GetSpeed2(scaleSchedulingModel.listFormulaModels, dev.Title);
                    strClearSetValue[int.Parse(dev.Title) - 1, 0] = dev.IO_Address;
                    strClearSetValue[int.Parse(dev.Title) - 1, 1] = writeValue;
                    if (n_setvalue == 0)
                    {
                        listFormulas.Add(new WeighingModel()
                        {
                            IO_Address = dev.IO_Address,
                            ISWeighing = false
                        });
                    }
                    n_setvalue++;
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add(StationName + " 下载配方【二段速】 " + dev.IO_Address + "  值" + writeValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);
                }
                ((FatekProtocolYH)FpDownLoadSpeed2).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.COMMOND_WRITE, strClearSetValue);

                #endregion
                #region 下载 速度3
                // Same pattern for the Formula_Speed3 group, sent through FpDownLoadSpeed3.
                Group objSpeed3Group = deviceService.listGroups.Where
                        (n => n.Name == "Formula_Speed3").FirstOrDefault();
                strClearSetValue = new string[Math.Max(count, objSpeed3Group.listDevices.Select(d => int.Parse(d.Title)).DefaultIfEmpty(0).Max()), 2];
                n_setvalue = 0;
                foreach (AutoScale.Business.Common.SystemClass.Device device in objSpeed3Group.listDevices)
                {
                    AutoScale.Business.Common.SystemClass.Device dev = device;
                    string writeValue = GetSpeed3(scaleSchedulingModel.listFormulaModels, dev.Title);
                    strClearSetValue[int.Parse(dev.Title) - 1, 0] = dev.IO_Address;
                    strClearSetValue[int.Parse(dev.Title) - 1, 1] = writeValue;
                    if (n_setvalue == 0)
                    {
                        listFormulas.Add(new WeighingModel()
                        {
                            IO_Address = dev.IO_Address,
                            ISWeighing = false
                        });
                    }
                    n_setvalue++;
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add(StationName + " 下载配方【三段速】 " + dev.IO_Address + "  值" + writeValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);
                }
                ((FatekProtocolYH)FpDownLoadSpeed3).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.COMMOND_WRITE, strClearSetValue);

                #endregion
                #region 下载 寸动
                // Same pattern for the Formula_Inch group, sent through FpDownLoadInch.
                Group objInchGroup = deviceService.listGroups.Where
                        (n => n.Name == "Formula_Inch").FirstOrDefault();
                strClearSetValue = new string[Math.Max(count, objInchGroup.listDevices.Select(d => int.Parse(d.Title)).DefaultIfEmpty(0).Max()), 2];
                n_setvalue = 0;
                foreach (AutoScale.Business.Common.SystemClass.Device device in objInchGroup.listDevices)
                {
                    AutoScale.Business.Common.SystemClass.Device dev = device;
                    string writeValue = GetInch(scaleSchedulingModel.listFormulaModels, dev.Title);
                    strClearSetValue[int.Parse(dev.Title) - 1, 0] = dev.IO_Address;
                    strClearSetValue[int.Parse(dev.Title) - 1, 1] = writeValue;
                    if (n_setvalue == 0)
                    {
                        listFormulas.Add(new WeighingModel()
                        {
                            IO_Address = dev.IO_Address,
                            ISWeighing = false
                        });
                    }
                    n_setvalue++;
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add(StationName + " 下载配方【寸动】 " + dev.IO_Address + "  值" + writeValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);
                }
                ((FatekProtocolYH)FpDownLoadInch).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.COMMOND_WRITE, strClearSetValue);

                #endregion
                #region 下载 落差
                // Same pattern for the Formula_Drop group, sent through FpDownLoadDrop.
                Group objDropGroup = deviceService.listGroups.Where
                        (n => n.Name == "Formula_Drop").FirstOrDefault();
                strClearSetValue = new string[Math.Max(count, objDropGroup.listDevices.Select(d => int.Parse(d.Title)).DefaultIfEmpty(0).Max()), 2];
                n_setvalue = 0;
                foreach (AutoScale.Business.Common.SystemClass.Device device in objDropGroup.listDevices)
                {
                    AutoScale.Business.Common.SystemClass.Device dev = device;
                    string writeValue = GetDrop(scaleSchedulingModel.listFormulaModels, dev.Title);
                    strClearSetValue[int.Parse(dev.Title) - 1, 0] = dev.IO_Address;
                    strClearSetValue[int.Parse(dev.Title) - 1, 1] = writeValue;
                    if (n_setvalue == 0)
                    {
                        listFormulas.Add(new WeighingModel()
                        {
                            IO_Address = dev.IO_Address,
                            ISWeighing = false
                        });
                    }
                    n_setvalue++;
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add(StationName + " 下载配方【落差】 " + dev.IO_Address + "  值" + writeValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);
                }
                ((FatekProtocolYH)FpDownLoadDrop).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.COMMOND_WRITE, strClearSetValue);

                #endregion
                #region 下载 超差
                // Same pattern for the Formula_Overproof group, sent through FpDownLoadOverproof.
                Group objOverproofGroup = deviceService.listGroups.Where
                        (n => n.Name == "Formula_Overproof").FirstOrDefault();
                strClearSetValue = new string[Math.Max(count, objOverproofGroup.listDevices.Select(d => int.Parse(d.Title)).DefaultIfEmpty(0).Max()), 2];
                n_setvalue = 0;
                foreach (AutoScale.Business.Common.SystemClass.Device device in objOverproofGroup.listDevices)
                {
                    AutoScale.Business.Common.SystemClass.Device dev = device;
                    string writeValue = GetOverproof(scaleSchedulingModel.listFormulaModels, dev.Title);
                    strClearSetValue[int.Parse(dev.Title) - 1, 0] = dev.IO_Address;
                    strClearSetValue[int.Parse(dev.Title) - 1, 1] = writeValue;
                    if (n_setvalue == 0)
                    {
                        listFormulas.Add(new WeighingModel()
                        {
                            IO_Address = dev.IO_Address,
                            ISWeighing = false
                        });
                    }
                    n_setvalue++;
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add(StationName + " 下载配方【超差】 " + dev.IO_Address + "  值" + writeValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);
                }
                ((FatekProtocolYH)FpDownLoadOverproof).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.COMMOND_WRITE, strClearSetValue);

                #endregion
                // Start followed by Wait blocks the calling thread just as an inline loop would,
                // while the completion handler sets isFormula from elsewhere.
                using (Task task = new Task(() =>
                {
                    int time_out = 0;
                    // time_out runs from 0 to 29, so the loop gives up after 30 sleeps of 100 ms,
                    // about 3000 ms, unless isFormula turns true first.
                    while (time_out * 100 < 3000)
                    {
                        if (isFormula)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        time_out += 1;
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }
                // Without confirmation the whole download reruns on a BackgroundWorker. It reads
                // the tail model again, rebuilds listFormulas and rewrites all six groups. That
                // run can schedule another, so attempts repeat about every 3 s until isFormula is
                // true or an exception ends the chain.
                if (!isFormula)
                {
                    // The completed handler is null, so nothing runs when the retry finishes.
                    RunWorkerCompletedEventHandler workerCompletedEventHandler = null;
                    // Leaving this using block disposes the worker, but the work that
                    // RunWorkerAsync has already started goes on.
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += delegate(object send, DoWorkEventArgs args)
                        {
                            WriteFormulaDetail();
                        };
                        worker.RunWorkerCompleted +=
                            workerCompletedEventHandler;
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    // Confirmed: the remaining handshake steps were already started by the
                    // completion handler, so there is nothing left to do here.
                    return;
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// 2.配方下载写入结果返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoad_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Logs every point and value that this completion returned.
                arrLog = new System.Collections.ArrayList();
                foreach (string strKey in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + strKey + " " + pointValue[strKey]);
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);
                // Only the first returned key is matched. If it is not one of the recorded group
                // addresses, nothing is marked; a repeat confirmation for an address already
                // marked changes nothing.
                WeighingModel weighingModel = listFormulas.Where(n => n.IO_Address == pointValue.Keys.ElementAt(0)).FirstOrDefault();
                if (weighingModel != null)
                {
                    weighingModel.ISWeighing = true;
                }
                // The download counts as complete once no entry is still false, for example after
                // six matching confirmations for six non-empty groups. If listFormulas is empty,
                // this already holds on the first completion.
                if (listFormulas.Where(wm => wm.ISWeighing == false).Count() == 0)
                {
                    // Set before the work order update, so the wait in WriteFormulaDetail ends
                    // even if that update fails.
                    isFormula = true;
                    #region 更新 生产指令 状态 PCMS 2 未生产中
                    // This inner try keeps a failing work order call from stopping the log,
                    // DownloadDeviceRun and UpdateQueue steps that follow.
                    try
                    {
                        if (qScaleSchedulingModels.Count>0)
                        {
                            // Uses the same tail item that WriteFormulaDetail downloaded, and only
                            // when it carries a work order number.
                            if (qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo != "")
                            {
                                // Passes state 2 for that work order.
                                bool isSuccess = b_WorkOrder.UpdateWorkOrderState(qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo, 2);
                                // BucketStockWorkOrder is called only when the tail item's
                                // CurrentBatch is 1.
                                if (qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).CurrentBatch == 1)
                                {
                                    b_WorkOrder.BucketStockWorkOrder(qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo, 0);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                    }
                    #endregion
                    // arrLog still holds the point lines logged above, so this PLCToPC entry
                    // repeats them together with the completion message.
                    arrLog.Add("配方下载完成 ");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCToPC);
                    #region PLC 交握off

                    // Starts the OFF step before UpdateQueue runs. Its device action is completed
                    // in RNDownloadDevice_DeviceActionComplete, which calls WriteFpDownLoadOFF.
                    DownloadDeviceRun();
                    #endregion

                    #region 出列
                    UpdateQueue();
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// PLC 交握OFF
        /// </summary>
        private void DownloadDeviceRun()
        {
            try
            {
                // With RNDownloadDevice null the OFF step is skipped without logging, and this
                // path never clears the two download bits.
                if (RNDownloadDevice != null)
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("配方下载PLC 交握OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCToPC);
                    RNDownloadDevice.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// PLC 交握OFF Complete 配方下载确认信号 (OFF)
        /// 配方下载确认信号 (OFF)
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void RNDownloadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("配方下载 PLC 交握OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCToPC);
                // Clears the download signal and download-complete bits once the device action has
                // reported back.
                WriteFpDownLoadOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// 配方下载确认信号 (OFF)
        /// 配方下载完成 (OFF)
        /// </summary>
        private void WriteFpDownLoadOFF()
        {
            try
            {
                // Reset before the write. FpDownLoadOFF_WriteMixedDataComplete sets it to true.
                isDownLoadOFF = false;
                // Both bits are found by title in the Interaction group. A missing group or title
                // leads to a NullReferenceException here or at the write, which is logged below,
                // and then no retry follows.
                AutoScale.Business.Common.SystemClass.Device bitDionLoad = deviceService.listGroups.ToList().Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(t => t.Title == "INDownLoad").FirstOrDefault();//配方下载确认信号
                AutoScale.Business.Common.SystemClass.Device bitComFinish = deviceService.listGroups.ToList().Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(t => t.Title == "DownLoadComplete").FirstOrDefault();//配方下载完成
                ((FatekProtocolYH)FpDownLoadOFF).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.COMMOND_WRITE, new string[,]{
                    {bitDionLoad.IO_Address,"0"},{bitComFinish.IO_Address,"0"}
                });
                // Same 30 × 100 ms poll as in WriteFormulaDetail, this time waiting on
                // isDownLoadOFF.
                using (Task task = new Task(() =>
                {
                    int time_out = 0;
                    while (time_out * 100 < 3000)
                    {
                        if (isDownLoadOFF)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        time_out += 1;
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }
                // Unconfirmed after about 3 s: both zeros are rewritten on a BackgroundWorker, and
                // each rerun can schedule another one.
                if (!isDownLoadOFF)
                {
                    RunWorkerCompletedEventHandler workerCompletedEventHandler = null;
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += delegate(object send, DoWorkEventArgs args)
                        {
                            WriteFpDownLoadOFF();
                        };
                        worker.RunWorkerCompleted +=
                            workerCompletedEventHandler;
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// Completion for the zero write made in WriteFpDownLoadOFF.
        /// </summary>
        private void FpDownLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Set first, so the wait in WriteFpDownLoadOFF ends even if the logging below
                // throws.
                isDownLoadOFF = true;
                arrLog = new System.Collections.ArrayList();
                foreach (string strKey in pointValue.Keys)
                {
                    // Each returned value is passed through Function.GetIns().Convert16To10 for
                    // the log line only.
                    arrLog.Add(StationName + "  " + strKey + " OFF 返回值 " + Function.GetIns().Convert16To10(pointValue[strKey]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);
                // Appended to the list just logged as INFO, so the PLCToPC entry repeats the
                // returned values.
                arrLog.Add("配方下载确认信号(或复归) OFF ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCToPC);
                
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion

        #region 重量上传PLC 线程 USE 交握模式  ON/OFF
        /// <summary>
        /// 3.伺服接收数据改变
        /// </summary>
        /// <param name="DeviceValue"></param>
        private void RMMUploadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            try
            {
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("PLC上传资料有改变");
                foreach (string sKey in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + sKey + " " + DeviceValue[sKey]);
                }
                // The where clause tests only the MD00481.0 entry and never r, so results is
                // either every entry or none. The Count check passes exactly when that entry is
                // "0" or "FALSE". An empty dictionary also passes because the filter never runs. A
                // non-empty one without that key throws KeyNotFoundException, which is logged
                // below.
                var results = from r in DeviceValue
                              where DeviceValue["MD00481.0"] == "0" || DeviceValue["MD00481.0"] == "FALSE"
                              select r;

                //目前就  上传允许 对应标志 位 正式系统开发模式下 以触发
                if (results.Count() == DeviceValue.Count)
                {
                    // In manual mode the handler returns here, before both log calls, so the
                    // collected change lines are not written.
                    if (runningType == RunningType.Manual) return;
                    arrLog.Add("上传信号 ON ");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCToPC);
                    // Blocks this handler for up to about 3 s per attempt while WriteFpUpLoadON
                    // waits for its own confirmation.
                    WriteFpUpLoadON();
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// 数据上传允许正确响应执行
        /// </summary>
        private void WriteFpUpLoadON()
        {
            try
            {
                // Reset before the write. FpUpLoadON_WriteMixedDataComplete sets it to true.
                isFpUpLoadON = false;
                // The upload signal and upload-complete bits are found by title in the Interaction
                // group and both set to 1. A missing group or title throws, is logged, and stops
                // this attempt without a retry.
                AutoScale.Business.Common.SystemClass.Device bitUploadSignal = deviceService.listGroups.ToList().Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(t => t.Title == "INUpLoad").FirstOrDefault();
                AutoScale.Business.Common.SystemClass.Device bitUploadComplete = deviceService.listGroups.ToList().Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                ((FatekProtocolYH)FpUpLoadON).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.COMMOND_WRITE, new string[,]{
                    {bitUploadSignal.IO_Address,"1"},{bitUploadComplete.IO_Address,"1"}
                });
                // Same 30 × 100 ms poll, waiting on isFpUpLoadON.
                using (Task task = new Task(() =>
                {
                    int time_out = 0;
                    while (time_out * 100 < 3000)
                    {
                        if (isFpUpLoadON)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        time_out += 1;
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }
                // Unconfirmed after about 3 s: both ones are rewritten on a BackgroundWorker, and
                // each rerun can schedule another one.
                if (!isFpUpLoadON)
                {
                    RunWorkerCompletedEventHandler workerCompletedEventHandler = null;
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += delegate(object send, DoWorkEventArgs args)
                        {
                            WriteFpUpLoadON();
                        };
                        worker.RunWorkerCompleted +=
                            workerCompletedEventHandler;
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// Completion for the write of ones made in WriteFpUpLoadON.
        /// </summary>
        private void FpUpLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Set before GetWeighingData, so the wait in WriteFpUpLoadON ends even if reading
                // the weighing data throws.
                isFpUpLoadON = true;
                // Weighing data is read as soon as the PLC confirms the ON write, before anything
                // is logged.
                GetWeighingData();
                arrLog = new System.Collections.ArrayList();

                foreach (string strKey in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + strKey + "  ON 返回值   " + Function.GetIns().Convert16To10(pointValue[strKey]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);

                // Appended to the list already logged as INFO, so the PLCToPC entry carries the
                // returned values too.
                arrLog.Add("开始获取上传资料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCToPC);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// PLC 交握OFF
        /// </summary>
        private void UploadDeviceRun()
        {
            try
            {
                // With RNUploadDevice null the OFF step is skipped without logging.
                if (RNUploadDevice != null)
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("数据上传PLC 交握OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCToPC);
                    RNUploadDevice.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// PLC 交握OFF Complete 数据上传确认信号 (OFF)  数据上传完成信号(OFF)
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void RNUploadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("数据上传 PLC 交握OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCToPC);
                // Continues the upload handshake with the OFF write once the device action has
                // reported back.
                WriteFpUpLoadOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion
    }
}
