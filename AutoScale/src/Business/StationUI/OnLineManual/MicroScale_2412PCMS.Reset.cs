/*
 * Runs several PLC handshakes for this station: writing the 'Auto' point, a PC-started reset, and
 * the start of a recipe download, plus helpers that turn formula values into strings. Each write
 * method clears a confirmation flag, looks up a device by title in the 'Interaction' group and
 * writes through a FatekProtocolYH object. It then blocks for up to about 3 seconds polling the
 * flag, and if the flag is still false it starts itself again on a BackgroundWorker. The matching
 * completion handlers set those flags and start the next step. The PC reset runs FpPCRestON, then
 * on confirmation RestFunction, a 2 second pause and PCUnRest, and ends with MState set to IDLE.
 * An all-"0" download handshake writes two points to 1, and the confirmation of that write calls
 * WriteFormulaDetail.
 */
using AutoScale.Business.Common.SystemClass;
using Common;
using DeviceService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace AutoScale.Business.StationUI.OnLineManual
{
    public partial class MicroScale_2412PCMS : UserControl
    {
        #region 人工远程切换
        /// <summary>
        /// Writes strValue with the ST command to the address of the 'Auto' device through
        /// FpAutoManual. It then blocks the caller until FpAutoManual_WriteSeriesDataComplete sets
        /// isAutoManual or about 3 seconds pass. With no confirmation it reruns itself on a
        /// BackgroundWorker, so the same values are re-sent until one write is confirmed.
        /// </summary>
        private void AutoManualWrite(string[] strValue)
        {
            try
            {
                // The flag is cleared before the write, so a true value left by an earlier write
                // can't end this call's wait early.
                isAutoManual = false;
                // FirstOrDefault yields null when the 'Interaction' group or the 'Auto' device is
                // absent. The member access that follows then throws, and the outer catch logs it
                // with no write sent and no retry.
                Device Device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(d => d.Title == "Auto").FirstOrDefault();
                ((FatekProtocolYH)FpAutoManual).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ST, Device.IO_Address, strValue);

                // Checks the flag every 100 ms while i*100 < 3000, that is for i = 0 to 29. That
                // gives at most 30 checks, about 3 seconds, and the loop returns as soon as the
                // flag is true.
                Task t = new Task((Action)(() =>
                    { int i = 0; while (i * 100 < 3000) { if (isAutoManual) { return; } System.Threading.Thread.Sleep(100); i++; } }));
                try
                {
                    // Wait blocks the calling thread for the whole poll, so a call from the UI
                    // thread freezes it for up to 3 seconds.
                    t.Start(); t.Wait();
                }
                finally
                {
                    if (t != null) ((IDisposable)t).Dispose();
                }

                // Still false means no completion arrived within the window, so the write is sent
                // again.
                if (!isAutoManual)
                {
                    try
                    {
                        // handler stays null, and adding null to the event adds nothing, so no
                        // code runs when the retry finishes.
                        RunWorkerCompletedEventHandler handler = null;
                        using (BackgroundWorker svr = new BackgroundWorker())
                        {
                            svr.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                            {
                                // Each retry reruns the whole method: it clears the flag again,
                                // looks the device up again and starts a new 3 second window.
                                AutoManualWrite(strValue);
                            });
                            svr.RunWorkerCompleted += handler;
                            // RunWorkerAsync returns at once, and the work goes on on a pool
                            // thread after the using block disposes the worker. This call
                            // therefore returns while the next attempt runs elsewhere.
                            svr.RunWorkerAsync();
                        }
                    }
                    catch (Exception o) { Log.GetIns().WriteErrorLog(o, Log.LogType.GetPathDB); }
                }
                else
                { return; }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.GetPathDB);
            }
        }

        /// <summary>
        /// Its only effect is setting isAutoManual, which ends the poll in AutoManualWrite and
        /// stops its retry chain.
        /// </summary>
        void FpAutoManual_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            isAutoManual = true;
        }

        void RMPLCRest_DeviceChange(string PointAddress, string PointValue)
        {
        }

        /// <summary>
        /// Runs the reset steps and then sets MState to IDLE on the UI thread. First it logs the
        /// start and launches WriteFpDownLoadOFF, WriteFpUpLoadOFF and WriteSysteReady("0") on
        /// three tasks. Then it reloads devices, the work-order number and the scale queue, clears
        /// listWorkCommandModels and puts meteringControl back to its default.
        /// </summary>
        private void PLCRestFunction()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 启动复归");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemReadmeLog);

                // The three tasks are started but never awaited. They run alongside each other and
                // the steps below, and may still be running when MState becomes IDLE.
                Task t1 = new Task((Action)(() =>
                    { WriteFpDownLoadOFF(); }));
                t1.Start();
                Task t2 = new Task((Action)(() =>
                    { WriteFpUpLoadOFF(); }));
                t2.Start();
                Task t3 = new Task((Action)(() =>
                    { WriteSysteReady("0"); }));
                t3.Start();

                LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();
                InitScaleQueue_ChannelNO();
                listWorkCommandModels.Clear();
                meteringControl = MeteringControl.MeteringDefault;
                UpdateQueue();
                // MState is assigned through btnStart's dispatcher so the change runs on the UI
                // thread, and Invoke waits until it has run.
                btnStart.Dispatcher.Invoke(new Action(() =>
                {

                    MState = StateMachine.IDLE;
                }));
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.GetPathDB);
            }
        }

        /// <summary>
        /// Performs the same steps as PLCRestFunction except the IDLE switch. On the PC reset path,
        /// FpPCUnRest_WriteSeriesDataComplete sets IDLE only after the PCRest point has been
        /// written back to 0.
        /// </summary>
        private void RestFunction()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC  启动复归");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemReadmeLog);

                Task t1 = new Task((Action)(() =>
                    { WriteFpDownLoadOFF(); }));
                t1.Start();
                Task t2 = new Task((Action)(() =>
                    { WriteFpUpLoadOFF(); }));
                t2.Start();
                Task t3 = new Task((Action)(() =>
                    { WriteSysteReady("0"); }));
                t3.Start();

                LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();
                InitScaleQueue_ChannelNO();
                listWorkCommandModels.Clear();
                meteringControl = MeteringControl.MeteringDefault;
                UpdateQueue();
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.GetPathDB);
            }
        }

        /// <summary>
        /// First step of the PC reset: writes "1" with ST to the 'PCRest' address. Like
        /// AutoManualWrite, it waits up to about 3 seconds for RestON and reruns itself on a
        /// BackgroundWorker until the write is confirmed.
        /// </summary>
        private void FpPCRestON()
        {
            try
            {
                // Cleared first, so only a completion arriving after this write can end the wait
                // below.
                RestON = false;
                Device Device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(d => d.Title == "PCRest").FirstOrDefault();
                ((FatekProtocolYH)FpPCRest).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ST, Device.IO_Address, new string[] { "1" });

                Task t = new Task((Action)(() =>
                    { int i = 0; while (i * 100 < 3000) { if (RestON) { return; } System.Threading.Thread.Sleep(100); i++; } }));
                try
                {
                    t.Start(); t.Wait();
                }
                finally
                {
                    if (t != null) ((IDisposable)t).Dispose();
                }

                // No confirmation within the window, so the ON write is retried through a fresh
                // call.
                if (!RestON)
                {
                    RunWorkerCompletedEventHandler handler = null;
                    using (BackgroundWorker svr = new BackgroundWorker())
                    {
                        svr.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            FpPCRestON();
                        });
                        svr.RunWorkerCompleted += handler;
                        svr.RunWorkerAsync();
                    }
                }
                else
                { return; }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.GetPathDB);
            }
        }

        /// <summary>
        /// Sets RestON to end FpPCRestON's wait and logs the ON signal. It then moves the rest of
        /// the sequence onto a worker thread, so the handler returns without waiting on the reset,
        /// the sleep or PCUnRest's own waits.
        /// </summary>
        private void FpPCRest_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                RestON = true;
                arrLog = new ArrayList();
                arrLog.Add("PC 复归信号 ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemReadmeLog);

                RunWorkerCompletedEventHandler handler = null;
                using (BackgroundWorker svr = new BackgroundWorker())
                {
                    svr.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        RestFunction();
                        // The PCRest point stays at 1 through RestFunction and these extra 2000 ms
                        // before PCUnRest writes 0.
                        System.Threading.Thread.Sleep(2000);
                        PCUnRest();
                    });
                    svr.RunWorkerCompleted += handler;
                    svr.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.GetPathDB);
            }
        }

        /// <summary>
        /// Writes "0" to the same 'PCRest' address that FpPCRestON set to 1, but through
        /// FpPCUnRest. It waits on RestOFF, which FpPCUnRest_WriteSeriesDataComplete sets, and
        /// retries itself in the same way.
        /// </summary>
        private void PCUnRest()
        {
            try
            {
                RestOFF = false;
                Device Device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(d => d.Title == "PCRest").FirstOrDefault();
                ((FatekProtocolYH)FpPCUnRest).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ST, Device.IO_Address, new string[] { "0" });

                Task t = new Task((Action)(() =>
                    { int i = 0; while (i * 100 < 3000) { if (RestOFF) { return; } System.Threading.Thread.Sleep(100); i++; } }));
                try
                {
                    t.Start(); t.Wait();
                }
                finally
                {
                    if (t != null) ((IDisposable)t).Dispose();
                }

                if (!RestOFF)
                {
                    RunWorkerCompletedEventHandler handler = null;
                    using (BackgroundWorker svr = new BackgroundWorker())
                    {
                        svr.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            PCUnRest();
                        });
                        svr.RunWorkerCompleted += handler;
                        svr.RunWorkerAsync();
                    }
                }
                else
                { return; }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.GetPathDB);
            }
        }

        /// <summary>
        /// Last step of the PC reset: logs the OFF confirmation, sets RestOFF to end PCUnRest's
        /// wait, and returns MState to IDLE on the UI thread.
        /// </summary>
        private void FpPCUnRest_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 复归信号 OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemReadmeLog);
                RestOFF = true;
                
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    MState = StateMachine.IDLE;
                }));
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.GetPathDB);
            }
        }
        #endregion

        #region 下载配方
        #region 下载配方数据
        /// <summary>
        /// Logs every reported point and value to the cache log. When every value is "0" and the
        /// station is not in manual mode, it starts a recipe download and sets MState to RUNNING.
        /// </summary>
        void RMMDownloadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            try
            {
                arrLog = new ArrayList();
                foreach (string key in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + key + " " + DeviceValue[key]);
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemCacheLog);

                IEnumerable<KeyValuePair<string, string>> MBSetValue = DeviceValue.Where(d => d.Value == "0");
                // {A:"0", B:"0"} gives 2 of 2 and goes on, while {A:"0", B:"1"} gives 1 of 2 and
                // stops after logging; an empty dictionary also goes on, since 0 equals 0.
                if (MBSetValue.Count() == DeviceValue.Count)
                {
                    // In manual running mode the all-zero handshake is logged but starts nothing.
                    if (runningType == RunningType.Manual) return;
                    arrLog = new ArrayList();
                    arrLog.Add("开始下载配方");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemReadmeLog);

                    // Blocks this handler for up to about 3 seconds before MState changes. If the
                    // write is still unconfirmed it returns anyway and leaves the retry to a
                    // worker.
                    WriteFpDownLoadON();
                    btnStart.Dispatcher.Invoke(new Action(() =>
                    {
                        MState = StateMachine.RUNNING;
                    }));
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.GetPathDB);
            }
        }
        #endregion

        #region DuLoadON
        /// <summary>
        /// Sends "1" to both the 'INDownLoad' and 'DownLoadComplete' addresses in one mixed write
        /// with the FOR command. It then waits on isDownLoadON and retries exactly as
        /// AutoManualWrite does.
        /// </summary>
        private void WriteFpDownLoadON()
        {
            try
            {
                isDownLoadON = false;
                // Each lookup scans the 'Interaction' group on its own. If either title is missing
                // the array build throws and the catch below logs it, so nothing is written.
                Device Device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(d => d.Title == "INDownLoad").FirstOrDefault();
                Device Device1 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(d => d.Title == "DownLoadComplete").FirstOrDefault();
                ((FatekProtocolYH)FpDownLoadON).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.FOR, new string[,] {
                    {Device.IO_Address,"1" },
                    {Device1.IO_Address,"1" }
                });

                Task t = new Task((Action)(() =>
                    { int i = 0; while (i * 100 < 3000) { if (isDownLoadON) { return; } System.Threading.Thread.Sleep(100); i++; } }));
                try
                {
                    t.Start(); t.Wait();
                }
                finally
                {
                    if (t != null) ((IDisposable)t).Dispose();
                }

                if (!isDownLoadON)
                {
                    RunWorkerCompletedEventHandler handler = null;
                    using (BackgroundWorker svr = new BackgroundWorker())
                    {
                        svr.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            WriteFpDownLoadON();
                        });
                        svr.RunWorkerCompleted += handler;
                        svr.RunWorkerAsync();
                    }
                }
                else
                { return; }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.GetPathDB);
            }
        }

        /// <summary>
        /// Marks the download write as confirmed and sends the formula data through
        /// WriteFormulaDetail before any logging. It then logs each written address with its
        /// returned value after Convert16To10.
        /// </summary>
        void FpDownLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isDownLoadON = true;
                WriteFormulaDetail();

                arrLog = new ArrayList();
                foreach (string address in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + address + "  ON 返回值   " + global::Common.Function.GetIns().Convert16To10(pointValue[address]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemCacheLog);

                // arrLog still holds the per-address lines here, so the readme log receives those
                // lines followed by this message.
                arrLog.Add("开始下载配方信号 ON ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SystemReadmeLog);
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.GetPathDB);
            }
        }
        #endregion
        #endregion

        #region 单位换算：Cm<——>Ox
        /// <summary>
        /// 设定值
        /// </summary>
        /// <param name="pListFormulaMdl"></param>
        /// <param name="pChannelNo"></param>
        /// <returns></returns>
        private string GetSetValue(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            // A null list gives "1" here, where every other getter below gives "0". A list with no
            // matching channel gives "0".
            if (pListFormulaMdl == null)
            {
                return "1";
            }
            foreach (FormulaModel mdl in pListFormulaMdl)
            {
                // A formula matches when ChannelNo_Sort prints as pChannelNo or ChannelNo equals
                // "NO." plus the number padded to two digits, so "3" matches ChannelNo_Sort 3 or
                // "NO.03". The first match wins. int.Parse runs only when the first test fails,
                // and it throws on a non-numeric pChannelNo with no catch here.
                if (mdl.ChannelNo_Sort.ToString() == pChannelNo || mdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    // Scales by 10000 and floors, so 1.23456 gives 12345.6 and then 12345.
                    // int.Parse then needs an Int32, so a value above 214748.3647 throws.
                    string m = Math.Floor(mdl.SetValue * 10000).ToString();
                    // The integer goes to Convert10To16 with 8 as its second argument, and the
                    // text of that result is returned.
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(m), 8).ToString();
                }
            }
            return "0";
        }

        /// <summary>
        /// 速度2
        /// </summary>
        /// <param name="pListFormulaMdl"></param>
        /// <param name="pChannelNo"></param>
        /// <returns></returns>
        private string GetSpeed2(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            // Uses the same channel match, scaling and conversion as GetSetValue, applied to
            // Speed2; for example 0.5 becomes 5000 before conversion. A null list or no match
            // gives "0".
            if (pListFormulaMdl == null)
            {
                return "0";
            }
            foreach (FormulaModel mdl in pListFormulaMdl)
            {
                if (mdl.ChannelNo_Sort.ToString() == pChannelNo || mdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    string m = Math.Floor(mdl.Speed2 * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(m), 8).ToString();
                }
            }
            return "0";
        }

        /// <summary>
        /// 速度3
        /// </summary>
        /// <param name="pListFormulaMdl"></param>
        /// <param name="pChannelNo"></param>
        /// <returns></returns>
        private string GetSpeed3(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            // Handles Speed3 the same way, with the same Int32 limit after scaling; 0.25 becomes
            // 2500.
            if (pListFormulaMdl == null)
            {
                return "0";
            }
            foreach (FormulaModel mdl in pListFormulaMdl)
            {
                if (mdl.ChannelNo_Sort.ToString() == pChannelNo || mdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    string m = Math.Floor(mdl.Speed3 * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(m), 8).ToString();
                }
            }
            return "0";
        }

        /// <summary>
        /// 寸动
        /// </summary>
        /// <param name="pListFormulaMdl"></param>
        /// <param name="pChannelNo"></param>
        /// <returns></returns>
        private string GetInch(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            // Handles Inch the same way; a value of 0.0001 scales to exactly 1 before conversion.
            if (pListFormulaMdl == null)
            {
                return "0";
            }
            foreach (FormulaModel mdl in pListFormulaMdl)
            {
                if (mdl.ChannelNo_Sort.ToString() == pChannelNo || mdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    string m = Math.Floor(mdl.Inch * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(m), 8).ToString();
                }
            }
            return "0";
        }
        /// <summary>
        /// Same match and scaling for Drop; a null list or no match gives "0", and a Drop of
        /// 0.00009 floors to 0.
        /// </summary>
        private string GetDrop(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            if (pListFormulaMdl == null)
            {
                return "0";
            }
            foreach (FormulaModel mdl in pListFormulaMdl)
            {
                if (mdl.ChannelNo_Sort.ToString() == pChannelNo || mdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    string m = Math.Floor(mdl.Drop * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(m), 8).ToString();
                }
            }
            return "0";
        }
        /// <summary>
        /// Same match and scaling for Overproof; 2 becomes 20000, and a scaled value over
        /// Int32.MaxValue makes int.Parse throw.
        /// </summary>
        private string GetOverproof(List<FormulaModel> pListFormulaMdl, string pChannelNo)
        {
            if (pListFormulaMdl == null)
            {
                return "0";
            }
            foreach (FormulaModel mdl in pListFormulaMdl)
            {
                if (mdl.ChannelNo_Sort.ToString() == pChannelNo || mdl.ChannelNo == "NO." + int.Parse(pChannelNo).ToString("00"))
                {
                    string m = Math.Floor(mdl.Overproof * 10000).ToString();
                    return global::Common.Function.GetIns().Convert10To16(int.Parse(m), 8).ToString();
                }
            }
            return "0";
        }

        #endregion
    }
}
