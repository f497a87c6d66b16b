/*
 * Drives the PLC handshakes for a scale station: writing the auto/manual state, running a
 * PC-initiated reset, raising the recipe-download signal, and encoding recipe values for one
 * channel. Each handshake write follows the same pattern. It clears a shared bool flag, looks up
 * the target address by Title in the "Interaction" device group, and writes through a protocol
 * object. It then polls the flag every 100 ms for about 3 s, and the matching
 * WriteSeriesDataComplete or WriteMixedDataComplete handler sets the flag true. If the flag is
 * still false, the method runs itself again on a BackgroundWorker, so the write repeats until its
 * handler fires. The reset chain is FpPCRestON, then its handler runs RestFunction, waits 2 s and
 * calls PCUnRest, whose handler returns the state machine to IDLE.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using AutoScale.Business.Common;
using AutoScale.Business.Common.SystemClass;

namespace AutoScale.Business.StationUI
{
    public partial class MicroScale_2412 : System.Windows.Controls.UserControl
    {
        //自动手动状态写入
        private void AutoManualWrite(string[] strValue)
        {
            // Writes strValue to the "Auto" point and then waits for
            // FpAutoManual_WriteSeriesDataComplete to acknowledge it by setting isAutoManual.
            try
            {
                // The flag is cleared before the write so that a true left over from an earlier
                // acknowledgement cannot end this wait early.
                isAutoManual = false; 

                // If there is no "Interaction" group or no "Auto" device, this throws a null
                // reference exception that the outer catch only logs, so no write and no retry
                // happen.
                var IO = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices
                    .Where(t => t.Title == "Auto").FirstOrDefault();
                //写入自动、手动状态
                ((DeviceService.FatekProtocolYH)FpAutoManual).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.Write, IO.IO_Address, strValue);
                //如果没有返回

                Task task = new Task(() =>
                {
                    // The loop runs 30 times (i = 0..29, since 30 * 100 is not below 3000), giving
                    // a timeout of about 3 s in 100 ms steps that ends early once the flag is
                    // true.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isAutoManual)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                });
                task.Start();
                // Wait blocks the calling thread until the poll finishes, so this method returns
                // only after an acknowledgement or a timeout.
                task.Wait();
                //等待返回 三秒
                if (!isAutoManual)
                {
                    try
                    {
                        RunWorkerCompletedEventHandler myRunWorkerCompleted = null;
                        // On timeout the same write is retried from a new BackgroundWorker; this
                        // call returns immediately while the retry, with its own 3 s wait, runs on
                        // another thread.
                        using (System.ComponentModel.BackgroundWorker myBackgroundWorker = new System.ComponentModel.BackgroundWorker())
                        {
                            myBackgroundWorker.DoWork += new DoWorkEventHandler((send, args) =>
                            {
                                AutoManualWrite(strValue);
                            });
                            myBackgroundWorker.RunWorkerCompleted += myRunWorkerCompleted;
                            myBackgroundWorker.RunWorkerAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
                    }
                }
                else 
                {
                  //返回
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
            }
        }
        //写入自动手动状态返回
        private void FpAutoManual_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // pointValue is ignored: any completion of the auto/manual write counts as the
            // acknowledgement.
            isAutoManual = true;          
        }

        //PLC 复归
        private void RMPLCRest_DeviceChange(string PointAddress, string PointValue)
        {
         
        }

        /// <summary>
        /// Resets the station after a PLC-initiated reset: it clears the download, upload and
        /// system-ready signals, reinitialises devices and queues, drops pending work commands and,
        /// unlike RestFunction, sets the state machine to IDLE itself.
        /// </summary>
        private void PLCRestFunction()
        {
                try
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PLC 启动复归");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                    // The three signal writes start as separate tasks that are not awaited, so
                    // they run concurrently with each other and with the steps below, in no fixed
                    // order.
                    Task t = new Task(() => { WriteFpDownLoadOFF(); });
                    t.Start();
                    Task t1 = new Task(() => { WriteFpUpLoadOFF(); });
                    t1.Start();
                    Task t2 = new Task(() => { WriteSysteReady("0"); });
                    t2.Start();
                    //清除写入的值 
                    LoadDeviceXml.InitDevice();
                    UpdateRestWorkOrderNo();
                    InitScaleQueue_ChannelNO();
                    listWorkCommandModels.Clear();
                    // Resets the metering mode so that the next run starts from the default
                    // metering step.
                    meteringControl = MeteringControl.MeteringDefault;

                    UpdateQueue();
                    // Dispatcher.Invoke runs the state change synchronously on the UI thread that
                    // owns btnStart, because this method is called from worker threads.
                    btnStart.Dispatcher.Invoke(new System.Action(() => { this.MState = StateMachine.IDLE; }));
                }
                catch (Exception ex)
                {
                    global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
                }        
        }

        /// <summary>
        /// Performs the same clearing steps as PLCRestFunction but with a different log line and no
        /// state change; in the PC reset path, IDLE is set later by
        /// FpPCUnRest_WriteSeriesDataComplete.
        /// </summary>
        private void RestFunction()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC  启动复归");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                Task t = new Task(() => { WriteFpDownLoadOFF(); });
                t.Start();
                Task t1 = new Task(() => { WriteFpUpLoadOFF(); });
                t1.Start();
                Task t2 = new Task(() => { WriteSysteReady("0"); });
                t2.Start();
                //清除写入的值 
                LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();
                InitScaleQueue_ChannelNO();
                listWorkCommandModels.Clear();
                meteringControl = MeteringControl.MeteringDefault;
                UpdateQueue();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
            }
        }

        /// <summary>
        /// Starts a PC reset by writing "1" to the "PCRest" point, then waits up to about 3 s for
        /// FpPCRest_WriteSeriesDataComplete to set RestON, retrying in the background on timeout.
        /// </summary>
        private void FpPCRestON()
        {
            try
            {
                // RestON is cleared first so that only the acknowledgement of this write can stop
                // the polling loop below.
                RestON = false;

                var IO = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices
                    .Where(t => t.Title == "PCRest").FirstOrDefault();
                //写入PC 复归确认
                ((DeviceService.FatekProtocolYH)FpPCRest).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.Write, IO.IO_Address, new string[] { "1" });
                //启动写入
                Task task = new Task(() =>
                {
                    // This uses the same 30 × 100 ms poll as AutoManualWrite.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (RestON)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                });
                task.Start();
                task.Wait();
                //如果复归信号没有返回 发送复归写入
                if (!RestON)
                {
                    // The retry calls FpPCRestON again on a worker thread, which writes "1" again
                    // and starts a new 3 s wait.
                    RunWorkerCompletedEventHandler myRunWorkerCompleted = null;
                    using (System.ComponentModel.BackgroundWorker myBackgroundWorker = new System.ComponentModel.BackgroundWorker())
                    {
                        myBackgroundWorker.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            FpPCRestON();
                        });
                        myBackgroundWorker.RunWorkerCompleted += myRunWorkerCompleted;
                        myBackgroundWorker.RunWorkerAsync();
                    }
                }
                else
                {
                    //如果返回
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
            }
        }

        //写入PC 复归返回结果  写入1成功
        private void FpPCRest_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The acknowledgement of the "1" write drives the rest of the reset: the flag is set
            // first so the waiting loop in FpPCRestON stops, then the clearing work and the "0"
            // write run on a worker thread so that this handler returns quickly.
            try
            {
                RestON = true;
                arrLog = new ArrayList();
                arrLog.Add("PC 复归信号 ON");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);

                RunWorkerCompletedEventHandler myRunWorkerCompleted = null;
                using (System.ComponentModel.BackgroundWorker myBackgroundWorker = new System.ComponentModel.BackgroundWorker())
                {
                    myBackgroundWorker.DoWork += new DoWorkEventHandler((send, args) => {
                        RestFunction();
                        // The PCRest point stays at 1 for the time RestFunction takes plus 2 s
                        // before PCUnRest writes 0.
                        System.Threading.Thread.Sleep(2000); 
                        PCUnRest(); 
                    });
               
                    myBackgroundWorker.RunWorkerCompleted += myRunWorkerCompleted;
                    myBackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
            }
        }

        //结束 写0
        private void PCUnRest()
        {
            // Ends the PC reset by writing "0" to the same "PCRest" address, then waits for
            // FpPCUnRest_WriteSeriesDataComplete to set RestOFF, retrying on timeout like
            // FpPCRestON.
            try
            {
                RestOFF = false;

                var IO = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices
                    .Where(t => t.Title == "PCRest").FirstOrDefault();
                //写入PC 复归确认
                ((DeviceService.FatekProtocolYH)FpPCUnRest).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.Write, IO.IO_Address, new string[] { "0" });
                //启动写入
                Task task = new Task(() =>
                {
                    // Up to 30 polls of 100 ms, stopping as soon as RestOFF is true.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (RestOFF)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                });
                task.Start();
                task.Wait();
                //如果复归信号没有返回 发送复归写入
                if (!RestOFF)
                {
                    // The retry writes "0" again and waits again on a worker thread.
                    RunWorkerCompletedEventHandler myRunWorkerCompleted = null;
                    using (System.ComponentModel.BackgroundWorker myBackgroundWorker = new System.ComponentModel.BackgroundWorker())
                    {
                        myBackgroundWorker.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            PCUnRest();
                        });
                        myBackgroundWorker.RunWorkerCompleted += myRunWorkerCompleted;
                        myBackgroundWorker.RunWorkerAsync();
                    }
                }
                else
                {
                    //如果返回
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
            }
        }

        //写入PC 复归返回结果  写入0成功
        private void FpPCUnRest_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 复归信号 OFF");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                // Setting RestOFF releases PCUnRest's polling loop; only after this second
                // acknowledgement does the reset chain put the state machine back to IDLE.
                RestOFF = true; 
                btnStart.Dispatcher.Invoke(new System.Action(() => { this.MState = StateMachine.IDLE; }));
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
            }
        }
        

       

        //配方下载信号
        private void RMMDownloadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            // Handles a change of the download-signal points: it logs every point, and only when
            // all values are filled in and the station is not in manual mode does it start the
            // download handshake.
            try
            {
                arrLog = new ArrayList();
                foreach (var key in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + key + " " + DeviceValue[key]);
                }
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLCRW);
                // Counts the values that are neither null nor empty; an empty DeviceValue also
                // passes the check below, because 0 equals 0.
                var tempResult = DeviceValue.Where(p => p.Value != null && !("").Equals(p.Value));
                if (tempResult.Count() == DeviceValue.Count)
                {
                    // In manual mode the points are still logged above, but no download signal is
                    // written and the state is not changed.
                    if (RunningType.Manual == runningType)
                        return;
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("开始下载配方"));
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                    // WriteFpDownLoadON blocks for up to about 3 s waiting for its
                    // acknowledgement, so RUNNING is set only after that wait, or after a timeout
                    // has handed the retry to a worker.
                    WriteFpDownLoadON();
                    btnStart.Dispatcher.Invoke(new System.Action(() => { this.MState = StateMachine.RUNNING; }));
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
            }
        }

        //写配方下载结果  ON
        private void WriteFpDownLoadON()
        {
            // Writes 1 to both the "INDownLoad" and "DownLoadComplete" addresses in a single mixed
            // write, then waits for FpDownLoadON_WriteMixedDataComplete to set isDownLoadON.
            try
            {
                isDownLoadON = false;

                var IO = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices
                    .Where(t => t.Title == "INDownLoad").FirstOrDefault();
                var IO1 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices
                  .Where(t => t.Title == "DownLoadComplete").FirstOrDefault();
                ((DeviceService.FatekProtocolYH)FpDownLoadON).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.WriteMix, new string[,] { { IO.IO_Address, "1" }, { IO1.IO_Address, "1" } });
                //启动写入
                Task task = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isDownLoadON)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                });
                task.Start();
                // Blocks the caller for at most the 30 × 100 ms poll.
                task.Wait();
                //如果配方下载信号没有返回 重新写入
                if (!isDownLoadON)
                {
                    // On timeout, both points are written again from a worker thread, with a new
                    // wait.
                    RunWorkerCompletedEventHandler myRunWorkerCompleted = null;
                    using (System.ComponentModel.BackgroundWorker myBackgroundWorker = new System.ComponentModel.BackgroundWorker())
                    {
                        myBackgroundWorker.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            WriteFpDownLoadON();
                        });
                        myBackgroundWorker.RunWorkerCompleted += myRunWorkerCompleted;
                        myBackgroundWorker.RunWorkerAsync();
                    }
                }
                else
                {
                    //如果返回
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
            }
        }

        //写配方下载信号ON返回结果
        private void FpDownLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The flag is set before WriteFormulaDetail so the waiting loop in
                // WriteFpDownLoadON can end while the recipe details are being written.
                isDownLoadON = true;
                WriteFormulaDetail();

                arrLog = new ArrayList();
                foreach (string Key in pointValue.Keys)
                {
                    // Each returned point value is passed through Convert16To10 before logging, so
                    // the log shows it converted rather than raw.
                    arrLog.Add(StationName + "  " + Key + "  ON 返回值   " + global::Common.Function.GetIns().Convert16To10(pointValue[Key]));
                }
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLCRW);
                // The same list is extended and written again, so the PLC log gets the per-point
                // lines followed by this line.
                arrLog.Add(string.Format("开始下载配方信号 ON "));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
            }
        }

        /// <summary>
        /// Returns the set value of the recipe line for channel pChannelNo, scaled by 10000,
        /// floored and passed to Convert10To16 with width 8; if the list is null it returns "1",
        /// and if no line matches it returns "0".
        /// </summary>
        private string GetSetValue(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            if (pListFormulaMdl == null)
            {
                return "1";
            }
            // A line matches either by numeric sort number or by its padded label: pChannelNo "3"
            // matches ChannelNo_Sort 3 or ChannelNo "NO.03". A non-numeric pChannelNo makes
            // int.Parse throw, and the exception reaches the caller because there is no catch
            // here.
            foreach (FormulaModel FormulaMdl in pListFormulaMdl)
            {
                //配方里通道号为1 2 或者 No.1 No.2  uint32
                if (FormulaMdl.ChannelNo_Sort.ToString() == pChannelNo || FormulaMdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    // For example, SetValue 1.23456 gives 12345.6, floored to 12345, which is
                    // passed to Convert10To16. A scaled value outside the int range makes
                    // int.Parse throw.
                    string tempValue = Math.Floor(FormulaMdl.SetValue * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(tempValue), 8).ToString();
                }
            }
            // No matching channel, or an empty list, gives "0".
            return "0";
        }

        /// <summary>
        /// Encodes Speed2 the same way as GetSetValue (×10000, floor, Convert10To16 width 8), but a
        /// null list gives "0" instead of "1".
        /// </summary>
        private string GetSpeed2(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            if (pListFormulaMdl == null)
            {
                return "0";
            }
            foreach (FormulaModel FormulaMdl in pListFormulaMdl)
            {
                //配方里通道号为1 2 或者 No.1 No.2  uint32
                if (FormulaMdl.ChannelNo_Sort.ToString() == pChannelNo || FormulaMdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    string tempValue = Math.Floor(FormulaMdl.Speed2 * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(tempValue), 8).ToString();
                }
            }
            return "0";
        }

        /// <summary>
        /// Encodes Speed3 with the same channel match and scaling; null list or no match gives "0".
        /// </summary>
        private string GetSpeed3(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            if (pListFormulaMdl == null)
            {
                return "0";
            }
            foreach (FormulaModel FormulaMdl in pListFormulaMdl)
            {
                //配方里通道号为1 2 或者 No.1 No.2  uint32
                if (FormulaMdl.ChannelNo_Sort.ToString() == pChannelNo || FormulaMdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    string tempValue = Math.Floor(FormulaMdl.Speed3 * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(tempValue), 8).ToString();
                }
            }
            return "0";
        }

        /// <summary>
        /// Encodes Inch with the same channel match and ×10000 scaling; for example, Inch 0.5
        /// becomes 5000 before conversion.
        /// </summary>
        private string GetInch(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            if (pListFormulaMdl == null)
            {
                return "0";
            }
            foreach (FormulaModel FormulaMdl in pListFormulaMdl)
            {
                //配方里通道号为1 2 或者 No.1 No.2  uint32
                if (FormulaMdl.ChannelNo_Sort.ToString() == pChannelNo || FormulaMdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    string tempValue = Math.Floor(FormulaMdl.Inch * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(tempValue), 8).ToString();
                }
            }
            return "0";
        }

        /// <summary>
        /// Encodes Drop with the same channel match and scaling; null list or no match gives "0".
        /// </summary>
        private string GetDrop(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            if (pListFormulaMdl == null)
            {
                return "0";
            }
            foreach (FormulaModel FormulaMdl in pListFormulaMdl)
            {
                //配方里通道号为1 2 或者 No.1 No.2  uint32
                if (FormulaMdl.ChannelNo_Sort.ToString() == pChannelNo || FormulaMdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    string tempValue = Math.Floor(FormulaMdl.Drop * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(tempValue), 8).ToString();
                }
            }
            return "0";
        }

        /// <summary>
        /// Encodes Overproof the same way; the first matching recipe line wins if several lines
        /// share a channel.
        /// </summary>
        private string GetOverproof(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            if (pListFormulaMdl == null)
            {
                return "0";
            }
            foreach (FormulaModel FormulaMdl in pListFormulaMdl)
            {
                //配方里通道号为1 2 或者 No.1 No.2  uint32
                if (FormulaMdl.ChannelNo_Sort.ToString() == pChannelNo || FormulaMdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    string tempValue = Math.Floor(FormulaMdl.Overproof * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(tempValue), 8).ToString();
                }
            }
            return "0";
        }
    }
}
