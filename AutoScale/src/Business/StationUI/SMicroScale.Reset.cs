/*
 * Drives the PC–PLC handshakes for manual/auto switching, station reset and the start of a recipe
 * download. Each write method clears a flag, sends a write through its Fp* object, then polls that
 * flag for up to about 3 s. The matching *_WriteSeriesDataComplete or *_WriteMixedDataComplete
 * handler sets the flag; if it is still false, the method reruns itself on a BackgroundWorker,
 * with no retry limit. A PC reset chains PCRest=1, then RestFunction, a 2 s pause, then PCRest=0,
 * and ends in IDLE. A download starts when every reported handshake point is "1" outside Manual
 * mode; its confirmation then writes the formula detail.
 */
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using Common;
using DeviceService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Media;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// SMicroScale.xaml 的交互逻辑
    /// </summary>
    public partial class SMicroScale : UserControl
    {
        private void AutoManualWrite(string[] strValue)
        {
            try
            {
                // Cleared before the write so that a true left over from an earlier confirmation
                // cannot end the wait below at once; only FpAutoManual_WriteSeriesDataComplete
                // sets it back to true.
                isAutoManual = false;
                // Takes the first group named "Interaction" and its first device titled "Auto"; if
                // either is missing, FirstOrDefault yields null, the dereference throws, and the
                // outer catch logs it without writing.
                Device device = deviceService.listGroups.Where
                            (g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where
                                (t => t.Title == "Auto").FirstOrDefault();
                // int.Parse throws on a non-numeric port string, which also ends in the outer
                // catch with nothing written.
                FpAutoManual.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode._10XF, device.IO_Address, strValue);
                using (Task t = new Task(() =>
                {
                    // Polls at most 30 times (i = 0..29, since 30*100 is not < 3000) at 100 ms
                    // each, so about 3 s; it returns early once the completion handler has set the
                    // flag.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isAutoManual)
                            return;
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    t.Start();
                    // Wait blocks the calling thread for the whole poll, so the caller is held up
                    // to about 3 s.
                    t.Wait();
                }
                if (!isAutoManual)
                {
                    try
                    {
                        // proc stays null, so the RunWorkerCompleted subscription below adds no
                        // handler and the retry's end goes unobserved.
                        RunWorkerCompletedEventHandler proc = null;
                        using (BackgroundWorker bkgWorker = new BackgroundWorker())
                        {
                            bkgWorker.DoWork += (object send, DoWorkEventArgs args) =>
                            {
                                // Retries with the same values on a worker thread; each failed
                                // attempt starts another after its own 3 s wait, so retries go on
                                // until a confirmation arrives.
                                AutoManualWrite(strValue);
                            };
                            bkgWorker.RunWorkerCompleted += proc;
                            bkgWorker.RunWorkerAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
                    }
                }
                else
                    return;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
            }
        }

        private void FpAutoManual_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Read by the poll loop in AutoManualWrite, which sees it within 100 ms.
            isAutoManual = true;

        }

        private void RMPLCRest_DeviceChange(string PointAddress, string PointValue)
        {
        }
        /// <summary>
        /// Reset started from the PLC side. It runs the same steps as RestFunction but also sets
        /// IDLE itself, because no PCRest handshake follows it.
        /// </summary>
        private void PLCRestFunction()
        {
            try
            {

                arrLog = new ArrayList();
                arrLog.Add("PLC 启动复归");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AutoLog);
                // The three signal writes are started and never awaited, so they run alongside the
                // reinitialisation below and in no fixed order among themselves.
                Task PLCDownLoadOFF = new Task(() =>
                {
                    //操作完成信号12 OFF
                    WriteFpDownLoadOFF();

                });
                PLCDownLoadOFF.Start();

                Task PLCUpLoadOFF = new Task(() =>
                {
                    //操作完成信号13 OFF
                    WriteFpUpLoadOFF();
                });
                PLCUpLoadOFF.Start();
                Task SysteReady = new Task(() =>
                {
                    //写系统准备信号
                    WriteSysteReady("0");
                });
                SysteReady.Start();
                LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();

                InitScaleQueue_ChannelNO();

                listWorkCommandModels.Clear();
                SMicroScale.meteringControl = MeteringControl.MeteringDefault;
                UpdateQueue();
                // MState is set through btnStart's dispatcher so the change runs on the UI thread;
                // Invoke blocks this thread until it has run.
                this.btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    this.MState = StateMachine.IDLE;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
            }
        }
        /// <summary>
        /// Same reinitialisation as PLCRestFunction without the IDLE change. On the PC path, IDLE
        /// comes only once PCUnRest has been confirmed in FpPCUnRest_WriteSeriesDataComplete.
        /// </summary>
        private void RestFunction()
        {
            try
            {

                arrLog = new ArrayList();
                arrLog.Add("PC  启动复归");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AutoLog);
                Task PLCDownLoadOFF = new Task(() =>
                {
                    //操作完成信号12 OFF
                    WriteFpDownLoadOFF();

                });
                PLCDownLoadOFF.Start();

                Task PLCUpLoadOFF = new Task(() =>
                {
                    //操作完成信号13 OFF
                    WriteFpUpLoadOFF();
                });
                PLCUpLoadOFF.Start();
                Task SysteReady = new Task(() =>
                {
                    //写系统准备信号
                    WriteSysteReady("0");
                });
                SysteReady.Start();
                LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();

                InitScaleQueue_ChannelNO();

                listWorkCommandModels.Clear();
                SMicroScale.meteringControl = MeteringControl.MeteringDefault;
                UpdateQueue();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
            }
        }


        /// <summary>
        /// First step of a PC reset: writes "1" to the PCRest point and retries until
        /// FpPCRest_WriteSeriesDataComplete sets RestON.
        /// </summary>
        private void FpPCRestON()
        {
            try
            { 
                RestON = false;
                Device device = deviceService.listGroups.Where
                      (g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where
                          (t => t.Title == "PCRest").FirstOrDefault();
                // Throws if no "PCRest" device exists, so the error is only logged and no reset
                // takes place.
                FpPCRest.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode._10XF, device.IO_Address,
                    new string[] { "1" });
                using (Task t = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (RestON)
                            return;
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    t.Start();
                    t.Wait();
                }
                if (!RestON)
                {
                    RunWorkerCompletedEventHandler proc = null;
                    using (BackgroundWorker bkgWorker = new BackgroundWorker())
                    {
                        bkgWorker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            FpPCRestON();
                        };
                        bkgWorker.RunWorkerCompleted += proc;
                        bkgWorker.RunWorkerAsync();
                    }
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
            }

        }

        /// <summary>
        /// The confirmation sets RestON to end FpPCRestON's wait. It then hands the rest of the
        /// reset to a worker so this completion callback returns at once.
        /// </summary>
        private void FpPCRest_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                RestON = true;
                arrLog = new ArrayList();
                arrLog.Add("PC 复归信号 ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AutoLog);
                RunWorkerCompletedEventHandler proc = null;
                using (BackgroundWorker bkgWorker = new BackgroundWorker())
                {
                    bkgWorker.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        // Reinitialises first; the 2 s sleep then keeps PCRest at 1 for at least
                        // that long after RestFunction returns, before PCUnRest writes 0.
                        RestFunction();
                        Thread.Sleep(2000);
                        PCUnRest();
                    };
                    bkgWorker.RunWorkerCompleted += proc;
                    bkgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
            }
        }
        /// <summary>
        /// Last step of a PC reset: writes "0" to the same PCRest point, using RestOFF and the same
        /// 3 s wait-and-retry pattern as FpPCRest ON.
        /// </summary>
        private void PCUnRest()
        {
            try
            { 
                RestOFF = false;
                Device device = deviceService.listGroups.Where
                      (g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where
                          (t => t.Title == "PCRest").FirstOrDefault();
                FpPCUnRest.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode._10XF, device.IO_Address, 
                    new string[] { "0" });
                using (Task t = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (RestOFF)
                            return;
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    t.Start();
                    t.Wait();
                }
                if (!RestOFF)
                {
                    RunWorkerCompletedEventHandler proc = null;
                    using (BackgroundWorker bkgWorker = new BackgroundWorker())
                    {
                        bkgWorker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            PCUnRest();
                        };
                        bkgWorker.RunWorkerCompleted += proc;
                        bkgWorker.RunWorkerAsync();
                    }
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
            }

        }

        private void FpPCUnRest_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 复归信号 OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AutoLog);
                // Set after logging; PCUnRest's poll still ends within 100 ms because the flag is
                // read every 100 ms.
                RestOFF = true;
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                     // The PC reset ends here, matching the IDLE that PLCRestFunction sets
                     // directly.
                     this.MState = StateMachine.IDLE;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
            }
        }

        //下载信号
        private void RMMDownloadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            // Logs every reported point, then starts a download only if all values equal "1":
            // {A:"1", B:"0"} gives 1 != 2 and nothing happens. An empty dictionary gives 0 == 0
            // and does start one.
            try
            {
                arrLog = new ArrayList();
                foreach (string deviceAddress in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + deviceAddress + " " + DeviceValue[deviceAddress]);
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.MessageLog);
                if (DeviceValue.Where(d => d.Value == "1").Count() == DeviceValue.Count)
                {
                    // In Manual mode the signals are only logged; no download handshake is
                    // written.
                    if (runningType == RunningType.Manual)

                        return;
                    arrLog = new ArrayList();
                    arrLog.Add("开始下载配方");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AutoLog);
                    // Blocks up to about 3 s per attempt while waiting for confirmation, so
                    // RUNNING is set only after that wait or after a retry has been handed to a
                    // worker.
                    WriteFpDownLoadON();
                    this.btnStart.Dispatcher.Invoke(new Action(() =>
                    {
                        MState = StateMachine.RUNNING;
                    }));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
            }
        }

        private void WriteFpDownLoadON()
        {
            try
            {
                // Cleared first so that only FpDownLoadON_WriteMixedDataComplete for this write
                // can end the wait.
                isDownLoadON = false;
                // Both points come from the "Interaction" group; a missing group or device throws
                // before anything is written.
                Device KeyPoint1 = deviceService.listGroups.Where
                    (g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where
                        (t => t.Title == "INDownLoad").FirstOrDefault();
                Device KeyPoint2 = deviceService.listGroups.Where
                    (g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where
                        (t => t.Title == "DownLoadComplete").FirstOrDefault();

                //下载信号 ON
                //操作完成信号12 ON
                FpDownLoadON.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode._10XE, new string[,] { { KeyPoint1.IO_Address, "1" }, { KeyPoint2.IO_Address, "1" } });
                // Same 30 × 100 ms poll as the other writers, so a failed attempt restarts after
                // about 3 s.
                using (Task t = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isDownLoadON)
                            return;
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    t.Start();
                    t.Wait();
                }
                if (!isDownLoadON)
                {
                    // Retry with no limit and no completion handler, as in the other write
                    // methods.
                    RunWorkerCompletedEventHandler proc = null;
                    using (BackgroundWorker bkgWorker = new BackgroundWorker())
                    {
                        bkgWorker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            WriteFpDownLoadON();
                        };
                        bkgWorker.RunWorkerCompleted += proc;
                        bkgWorker.RunWorkerAsync();
                    }
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
            }
        }

        private void FpDownLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Set before WriteFormulaDetail so WriteFpDownLoadON's wait ends without waiting
                // for the formula write to finish.
                isDownLoadON = true;
                WriteFormulaDetail();
                arrLog = new ArrayList();
                foreach (string strAddress in pointValue.Keys)
                {
                    // Each value returned by the PLC is passed through Convert16To10 before
                    // logging, keyed by its point address.
                    arrLog.Add(StationName + "  " + strAddress + "  ON 返回值   " + Function.GetIns().Convert16To10(pointValue[strAddress]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.MessageLog);
                // arrLog is not recreated here, so the AutoLog entry also repeats the per-point
                // lines just written to MessageLog.
                arrLog.Add("开始下载配方信号 ON ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AutoLog);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DebugLog);
            }
        }
    }
}
