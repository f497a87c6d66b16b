/*
 * Pushes the newest queued formula to a PLC field by field, confirms each write through completion
 * callbacks, and then drives the download and upload handshake signals. Each stage sends a write
 * and then blocks while polling a flag (isFormula, isDownLoadOFF, isFpUpLoadON) that only the
 * matching completion handler sets. If the flag stays false for about three seconds, the stage
 * reruns itself on a BackgroundWorker. The download chain goes WriteFormulaDetail,
 * FpDownLoad_WriteSeriesDataComplete once every field is acknowledged, DownloadDeviceRun,
 * RNDownloadDevice_DeviceActionComplete, then WriteFpDownLoadOFF. The upload chain starts when
 * every watched handshake value reads "0", writes the upload signals ON, and reads weighing data
 * once that write is acknowledged.
 */
using Common;
using DeviceService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using AutoScale.Business.Common;
using AutoScale.Business.Common.Device;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using System.Windows.Controls;
using System.Windows;
using System.Threading.Tasks;


namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// 智能单闸门
    /// </summary>
    public partial class SMicroScale : UserControl
    {
		/// <summary>
		/// Reads the last element of qScaleSchedulingModels without dequeuing it, so the entry
		/// stays queued for the completion handler, which reads the same last element for its work
		/// order. Any exception, such as a missing "Formula" group or an unparsable port, is logged
		/// by the outer catch and ends the attempt without a retry.
		/// </summary>
		private void WriteFormulaDetail()
		{
            try
            {                
                // Reset before sending so the poll below keeps waiting until the completion
                // handler sets it again for this round of writes.
                isFormula = false;
                ScaleSchedulingNotify scaleFormula;
                if (qScaleSchedulingModels.Count > 0)
                {
                    scaleFormula = (from scaleEndFM in qScaleSchedulingModels select scaleEndFM).ElementAt(qScaleSchedulingModels.Count - 1);
                }
                else
                {
                    // With nothing queued, an empty notification is enqueued so the writes below
                    // carry no values and the completion handler still finds a last element to
                    // read.
                    scaleFormula = new ScaleSchedulingNotify { listFormulaModels = new List<FormulaModel>(), listOutsideFormulaModels = new List<FormulaModel>() };
                    qScaleSchedulingModels.Enqueue(scaleFormula);
                }

                // Entries left from an earlier attempt are dropped so only acknowledgements for
                // the writes below count toward completion.
                listFormulas.Clear();              
				Group devicesGroup = (from n in deviceService.listGroups where n.Name == "Formula" select n).FirstOrDefault();
				// Each field gets one pending entry keyed by its address before any write is sent.
				// The completion handler marks it done, and download is complete only when none
				// remain pending.
				foreach (Device dev in devicesGroup.listDevices)
				{
					// Only these six titles are tracked and, in the switch below, written; any
					// other device in the group is neither sent nor waited on.
					if (new[] { "SetValue", "Speed2", "Speed3", "Inch", "Drop", "Overproof" }.Contains(dev.Title))
						listFormulas.Add(new WeighingModel { IO_Address = dev.IO_Address, ISWeighing = false });
				}
				foreach (Device dev in devicesGroup.listDevices)
				{
					switch (dev.Title)
					{                       
						// Each value is multiplied by 10000 and floored before conversion:
						// SetValue 1.23456 gives 12345.6, then 12345, which Convert10To16 renders
						// at width 8. One entry is sent per formula model, in list order, starting
						// at the device's IO_Address. A scaled value outside int range makes
						// int.Parse throw, which the outer catch logs.
						case"SetValue":
                            string[] svSend = (from scaleEndFM in scaleFormula.listFormulaModels select Math.Floor(scaleEndFM.SetValue * 10000).ToString()).ToArray();
                            FpDownLoadSetValue.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteSeriesData, dev.IO_Address, (from v in svSend select Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                            // The log line puts the configured device Length beside the number of
                            // values actually sent, so a mismatch shows in the device log.
                            arrLog = new ArrayList(); arrLog.Add(StationName + "  " + dev.IO_Address + " 长度" + dev.Length + "    " + svSend.Length + "  值" + string.Join(",", svSend) + "   Send");
							Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Device);
							break;
						// Same scaling, conversion and logging as SetValue, applied to Speed2
						// through FpDownLoadSpeed2; the remaining cases differ only in the field
						// read and the writer used.
						case "Speed2":
                            string[] spSend = (from scaleEndFM in scaleFormula.listFormulaModels select Math.Floor(scaleEndFM.Speed2 * 10000).ToString()).ToArray();
                            FpDownLoadSpeed2.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteSeriesData, dev.IO_Address, (from v in spSend select Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                            arrLog = new ArrayList(); arrLog.Add(StationName + "  " + dev.IO_Address + " 长度" + dev.Length + "    " + spSend.Length + "  值" + string.Join(",", spSend) + "   Send");
							Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Device);
							break;
						case "Speed3":					
                            string[] sp3Send = (from scaleEndFM in scaleFormula.listFormulaModels select Math.Floor(scaleEndFM.Speed3 * 10000).ToString()).ToArray();
                            FpDownLoadSpeed3.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteSeriesData, dev.IO_Address, (from v in sp3Send select Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                            arrLog = new ArrayList(); arrLog.Add(StationName + "  " + dev.IO_Address + " 长度" + dev.Length + "    " + sp3Send.Length + "  值" + string.Join(",", sp3Send) + "   Send");
							Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Device);
							break;
						case "Inch":
                            string[] inchSend = (from scaleEndFM in scaleFormula.listFormulaModels select Math.Floor(scaleEndFM.Inch * 10000).ToString()).ToArray();
                            FpDownLoadInch.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteSeriesData, dev.IO_Address, (from v in inchSend select Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                            arrLog = new ArrayList(); arrLog.Add(StationName + "  " + dev.IO_Address + " 长度" + dev.Length + "    " + inchSend.Length + "  值" + string.Join(",", inchSend) + "   Send");
							Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Device);
							break;
						case "Drop":
                            string[] dropSend = (from scaleEndFM in scaleFormula.listFormulaModels select Math.Floor(scaleEndFM.Drop * 10000).ToString()).ToArray();
                            FpDownLoadDrop.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteSeriesData, dev.IO_Address, (from v in dropSend select Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                            arrLog = new ArrayList(); arrLog.Add(StationName + "  " + dev.IO_Address + " 长度" + dev.Length + "    " + dropSend.Length + "  值" + string.Join(",", dropSend) + "   Send");
							Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Device);
							break;
						case "Overproof":
                            string[] overproofSend = (from scaleEndFM in scaleFormula.listFormulaModels select Math.Floor(scaleEndFM.Overproof * 10000).ToString()).ToArray();
                            FpDownLoadOverproof.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteSeriesData, dev.IO_Address, (from v in overproofSend select Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                            arrLog = new ArrayList(); arrLog.Add(StationName + "  " + dev.IO_Address + " 长度" + dev.Length + "    " + overproofSend.Length + "  值" + string.Join(",", overproofSend) + "   Send");
							Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Device);
							break;
					}
				}

                // Polls isFormula every 100 ms; i runs from 0 to 29, so that is 30 checks, about 3
                // seconds, before giving up. FpDownLoad_WriteSeriesDataComplete sets the flag.
                var task = new Task(() =>
                {
                    int i = 0;
                    while (i * 100 < 3000)
                    {
                        if (isFormula)
                        {//如果上传上成功了就直接return
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });
                try
                {
                    // Wait blocks the calling thread for the whole poll, so WriteFormulaDetail
                    // returns only after success or timeout.
                    task.Start(); task.Wait();
                }
                finally
                {
                    if (task != null) task.Dispose();
                }
                // On timeout the whole download is repeated on a BackgroundWorker, including the
                // reset of listFormulas and the resend of all six fields. There is no retry count,
                // so attempts continue until a completion sets isFormula.
                if (!isFormula)
                {
                    RunWorkerCompletedEventHandler RunWorkerCompleted = null;
                    using (BackgroundWorker downLoadFormula = new BackgroundWorker())
                    {
                        downLoadFormula.DoWork += (object send, DoWorkEventArgs args) => { WriteFormulaDetail(); };
                        // The completion handler detaches itself, which is why it is stored in a
                        // variable before being attached.
                        downLoadFormula.RunWorkerCompleted += RunWorkerCompleted = (object send, RunWorkerCompletedEventArgs args) => { downLoadFormula.RunWorkerCompleted -= RunWorkerCompleted; };
                        downLoadFormula.RunWorkerAsync();
                    }                   
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }
		}
        /// <summary>
        /// Runs once per acknowledged write. Only the first key of pointValue is used to find the
        /// pending entry. An address not in listFormulas marks nothing, but it still leads to the
        /// all-done check below.
        /// </summary>
        private void FpDownLoad_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {                    
                    arrLog.Add(StationName + "  " + key + " " + pointValue[key]);
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Device);

                WeighingModel listFormula = listFormulas.Where(iw => iw.IO_Address == pointValue.Keys.FirstOrDefault()).FirstOrDefault();
                if (listFormula!=null)
                {
                    listFormula.ISWeighing = true;
                }
                //判断是否写入配方已经完成
                if (listFormulas.Where(iw => iw.ISWeighing == false).Count() == 0)
                {
                    // Setting this lets the poll in WriteFormulaDetail finish without starting a
                    // retry, if it is still waiting.
                    isFormula = true;
                    #region 修改工单状态
                    try
                    {
                        // Work-order updates use the same last queued element that was downloaded.
                        // An empty WorkOrderNo skips them. State 2 is written, and a first batch
                        // (CurrentBatch 1) also gets BucketStockWorkOrder with 0. A failure here
                        // is logged but does not stop the handshake below.
                        if (qScaleSchedulingModels.Count > 0)
                        {
                            if ((from scaleEndFM in qScaleSchedulingModels select scaleEndFM).ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo != "")
                            {
                                bool bo = b_WorkOrder.UpdateWorkOrderState((from scaleEndFM in qScaleSchedulingModels select scaleEndFM).ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo, 2);//修改工单状态                                    
                                if ((from scaleEndFM in qScaleSchedulingModels select scaleEndFM).ElementAt(qScaleSchedulingModels.Count - 1).CurrentBatch == 1)
                                {
                                    b_WorkOrder.BucketStockWorkOrder((from scaleEndFM in qScaleSchedulingModels select scaleEndFM).ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo, 0);
                                }
                            }
                        }
                    }
                    catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }
                    #endregion

                    // arrLog still holds this callback's address and value lines, so the operate
                    // log repeats them before the completion message.
                    arrLog.Add("配方下载完成 ");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Operate);
                    // DownloadDeviceRun starts the handshake action whose completion leads to
                    // WriteFpDownLoadOFF; UpdateQueue follows once that call returns.
                    DownloadDeviceRun();
                    UpdateQueue();
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }
        }
        /// <summary>
        /// Does nothing when RNDownloadDevice is null, in which case
        /// RNDownloadDevice_DeviceActionComplete is not reached and the download OFF signals are
        /// not written from this chain.
        /// </summary>
        private void DownloadDeviceRun() 
        {
            try
            {
                if (RNDownloadDevice != null)
                {
                    arrLog = new ArrayList(); arrLog.Add("配方下载PLC 交握OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Operate);
                    RNDownloadDevice.DeviceAction();
                }
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }
        }
        /// <summary>
        /// Completion of the download handshake action; it chains straight into clearing the
        /// download signals.
        /// </summary>
        private void RNDownloadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList(); arrLog.Add("配方下载 PLC 交握OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Operate);
                WriteFpDownLoadOFF();
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }
        }
        /// <summary>
        /// 下载完成信号OFF
        /// </summary>
        private void WriteFpDownLoadOFF()
        {
            try
            {
                // Reset before the write so that only the completion of the write below ends the
                // poll.
                isDownLoadOFF = false;
                // Both devices come from the device list of the first "Interaction" group. A
                // missing group or title leaves a null that throws here or at the write, and the
                // outer catch logs it without a retry.
                Device upLoadDevice = (from g in (from g in (from g in deviceService.listGroups where g.Name == "Interaction" select g).ToList() select g.listDevices).FirstOrDefault() where g.Title == "INDownLoad" select g).FirstOrDefault();
                Device upLoadDeviceComplete = (from g in (from g in (from g in deviceService.listGroups where g.Name == "Interaction" select g).ToList() select g.listDevices).FirstOrDefault() where g.Title == "DownLoadComplete" select g).FirstOrDefault();
                // One mixed write sets INDownLoad and DownLoadComplete to 0 together, so a single
                // completion confirms both.
                FpDownLoadOFF.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteMixed, new string[,]{
                {upLoadDevice.IO_Address,"0"},
                {upLoadDeviceComplete.IO_Address,"0"}
                });

                // Same 30 × 100 ms poll as the formula download, waiting for
                // FpDownLoadOFF_WriteMixedDataComplete to set isDownLoadOFF. A timeout reruns this
                // method on a BackgroundWorker with no retry limit.
                var task = new Task(() =>
                {
                    int i = 0;
                    while (i * 100 < 3000)
                    {
                        if (isDownLoadOFF)
                        {//如果上传上成功了就直接return
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });
                try
                {
                    task.Start(); task.Wait();
                }
                finally
                {
                    if (task != null) task.Dispose();
                }
                if (!isDownLoadOFF)
                {
                    RunWorkerCompletedEventHandler RunWorkerCompleted = null;
                    using (BackgroundWorker downLoadFormula = new BackgroundWorker())
                    {
                        downLoadFormula.DoWork += (object send, DoWorkEventArgs args) => { WriteFpDownLoadOFF(); };
                        downLoadFormula.RunWorkerCompleted += RunWorkerCompleted = (object send, RunWorkerCompletedEventArgs args) => { downLoadFormula.RunWorkerCompleted -= RunWorkerCompleted; };
                        downLoadFormula.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }              
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }
        }
        private void FpDownLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {                           
            try
            {
                // The flag is set before any logging, so the waiting poll can finish even if
                // converting a returned value throws.
                isDownLoadOFF = true;
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    // Each returned value is passed through Convert16To10 before it is logged.
                    arrLog.Add(StationName + "  " + key + " OFF 返回值 " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Device);
                // The same list, now with the OFF message appended, is written a second time, this
                // time to the operate log.
                arrLog.Add("配方下载确认信号(或复归) OFF ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Operate);
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }
        }

        /// <summary>
        /// Starts the upload only when every value in DeviceValue equals "0". For example, {A:"0",
        /// B:"1"} gives one match out of two and nothing is written. An empty dictionary also
        /// passes, because zero matches equal zero entries.
        /// </summary>
        private void RMMUploadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
		{

            try
            {
                arrLog = new ArrayList(); arrLog.Add("PLC上传资料有改变");
                foreach (string key in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + key + " " + DeviceValue[key]);
                }                    
                IEnumerable<KeyValuePair<string, string>> deviceRowsOne = from de in DeviceValue where de.Value == "0" select de;
                if (deviceRowsOne.Count() == DeviceValue.Count)
                {
                    // In manual mode the method returns here, so neither the operate log nor the
                    // device log entry for this change is written.
                    if (runningType == RunningType.Manual) return;
                    arrLog.Add("上传信号 ON "); Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Operate);
                    // WriteFpUpLoadON blocks for up to about 3 seconds, so the device log below is
                    // written only after it returns.
                    WriteFpUpLoadON();
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Device);
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }
		}
        /// <summary>
        /// Upload counterpart of WriteFpDownLoadOFF: it resets isFpUpLoadON and writes both
        /// INUpLoad and UpLoadComplete to 1 in one mixed write. It then polls for about 3 seconds
        /// and reruns itself on a BackgroundWorker, with no retry limit, until
        /// FpUpLoadON_WriteMixedDataComplete sets the flag.
        /// </summary>
        private void WriteFpUpLoadON()
		{
            try
            {
                isFpUpLoadON = false;
                // As in WriteFpDownLoadOFF, both devices are taken from the first "Interaction"
                // group, and a missing one throws into the outer catch.
                Device upLoadDevice = (from g in (from g in (from g in deviceService.listGroups where g.Name == "Interaction" select g).ToList() select g.listDevices).FirstOrDefault() where g.Title == "INUpLoad" select g).FirstOrDefault();
                Device upLoadDeviceComplete = (from g in (from g in (from g in deviceService.listGroups where g.Name == "Interaction" select g).ToList() select g.listDevices).FirstOrDefault() where g.Title == "UpLoadComplete" select g).FirstOrDefault();
                FpUpLoadON.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteMixed, new string[,]{
                {upLoadDevice.IO_Address,"1"},
                {upLoadDeviceComplete.IO_Address,"1"}
                });
                var task = new Task(() =>
                {
                    int i = 0;
                    while (i * 100 < 3000)
                    {
                        if (isFpUpLoadON)
                        {//如果上传上成功了就直接return
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });
                try
                {
                    task.Start(); task.Wait();
                }
                finally
                {
                    if (task != null) task.Dispose();
                }
                if (!isFpUpLoadON)
                {
                    RunWorkerCompletedEventHandler RunWorkerCompleted = null;
                    using (BackgroundWorker downLoadFormula = new BackgroundWorker())
                    {
                        downLoadFormula.DoWork += (object send, DoWorkEventArgs args) => { WriteFpUpLoadON(); };
                        downLoadFormula.RunWorkerCompleted += RunWorkerCompleted = (object send, RunWorkerCompletedEventArgs args) => { downLoadFormula.RunWorkerCompleted -= RunWorkerCompleted; };
                        downLoadFormula.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }

            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }                    
		}
        private void FpUpLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isFpUpLoadON = true;
                // GetWeighingData runs right after the flag is set and before logging, so reading
                // the uploaded data starts as soon as the ON write is acknowledged.
                GetWeighingData();
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + key + "  ON 返回值   " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Device);
                // The device lines already in arrLog are logged again to the operate log together
                // with this message.
                arrLog.Add("开始获取上传资料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Operate);
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }
        }
        /// <summary>
        /// Upload counterpart of DownloadDeviceRun: nothing happens when RNUploadDevice is null.
        /// Otherwise the action's completion arrives in RNUploadDevice_DeviceActionComplete.
        /// </summary>
        private void UploadDeviceRun()
        {
            try
            {
                if (RNUploadDevice != null)
                {
                    arrLog = new ArrayList(); arrLog.Add("数据上传PLC 交握OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Operate);
                    RNUploadDevice.DeviceAction();
                    
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// Completion of the upload handshake action; it chains straight into WriteFpUpLoadOFF to
        /// clear the upload signals.
        /// </summary>
        private void RNUploadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList(); arrLog.Add("数据上传 PLC 交握OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Operate);
                WriteFpUpLoadOFF();
            }
            catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception); }
        }
	}
}
