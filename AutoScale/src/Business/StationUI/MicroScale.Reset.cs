/*
 * Drives the PLC side of the station's reset and recipe-download handshakes for the MicroScale
 * control. Each write method clears a completion flag and looks up its target address in the
 * "Interaction" device group. It sends the write through its own FatekProtocolYH instance, then
 * blocks up to about three seconds for the matching ...Complete handler to set the flag, and
 * starts a fresh attempt on a BackgroundWorker if the flag was not set. A PC-side reset pulses the
 * PCRest point: FpPCRestON writes 1, its completion handler runs RestFunction, waits two seconds
 * and calls PCUnRest to write 0, and that completion returns the state machine to IDLE. A
 * handshake in which every reported point reads "0" starts a recipe download unless the station is
 * in manual mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Data;


using DeviceService;
using Common;
using AutoScale.Model;
using AutoScale.BLL;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale : UserControl
    {

        /// <summary>
        /// Writes strValue as a series starting at the address of the "Auto" device, and keeps
        /// trying until FpAutoManual_WriteSeriesDataComplete reports the write. Each attempt waits
        /// up to about three seconds; an attempt that times out hands a new call with the same
        /// values to a BackgroundWorker and returns.
        /// </summary>
        void AutoManualWrite(string[] strValue)
        {
            try
            {
                // Cleared before the write so that only a completion arriving after this point can
                // end the wait below.
                isAutoManual = false;
                string startFloatAddress;
                // Takes the first group named Interaction, then its first device titled Auto. If
                // either is absent, FirstOrDefault returns null, the member access throws
                // NullReferenceException, and the outer catch logs it with no retry. int.Parse on
                // the port in the next statement likewise throws for a non-numeric value and lands
                // in the same catch.
                startFloatAddress = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices
                    .Where(d => d.Title == "Auto").FirstOrDefault().IO_Address;

                ((FatekProtocolYH)FpAutoManual).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo,
                 DeviceService.CommandCode.HEX45H_WriteNS_ASCII, startFloatAddress, strValue);

                    // Polls the flag every 100 ms. count runs 0 to 29, so the loop sleeps at most
                    // 30 times, roughly 3000 ms, and it returns within about 100 ms once the
                    // completion handler sets the flag.
                    Task t = new Task(() =>
                    {
                        int count = 0;
                        while (count * 100 < 3000)
                        {
                            if (isAutoManual)
                            {
                                return;
                            }
                            Thread.Sleep(100);
                            count++;
                        }
                    });

                    try
                    {
                        t.Start();
                        // Blocks the calling thread until the poll ends, so this method returns
                        // only after the flag is seen or the timeout passes.
                        t.Wait();
                    }
                    finally
                    {
                        if (t != null) t.Dispose();
                    }
                    // Timed out: the retry runs as a new call on a BackgroundWorker thread, so
                    // this call returns right away instead of nesting. Each retry clears the flag
                    // again and re-sends the full write.
                    if (!isAutoManual)
                    {
                        try
                        {
                            BackgroundWorker backgroundWorker = null;
                            using (backgroundWorker = new BackgroundWorker())
                            {
                                backgroundWorker.DoWork += (send, args) =>
                                {
                                    AutoManualWrite(strValue);
                                };
                                backgroundWorker.RunWorkerCompleted += (e, ev) =>
                                {
                                  
                                };
                                backgroundWorker.RunWorkerAsync();
                            }
                        }
                        catch (Exception exc)
                        {
                            Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);
                        }
                    }
                    else
                    {
                        return;
                    }

            }

            catch (Exception exc)
            {
                Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);

            }
        }
        /// <summary>
        /// Completion callback of FpAutoManual; setting the flag ends the poll in AutoManualWrite
        /// on its next 100 ms check.
        /// </summary>
        private void FpAutoManual_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            isAutoManual = true;

        }
      


        private void RMPLCRest_DeviceChange(string PointAddress, string PointValue)
        {
              
        }
        /// <summary>
        /// Reset entered from the PLC side. It is the same as RestFunction except for the log text
        /// and the final switch of MState to IDLE, which RestFunction leaves to
        /// FpPCUnRest_WriteSeriesDataComplete.
        /// </summary>
        void PLCRestFunction()
        {

            try
            {
                // arrLog is a shared field that is replaced with a new list before each log batch,
                // so earlier entries are not written again.
                arrLog = new ArrayList();
                arrLog.Add("PLC 启动复归");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateWrite);
                // The three PLC writes run on their own tasks and are not awaited. They proceed
                // alongside the device re-initialisation and queue reset below, and exceptions
                // thrown inside them do not reach this method's catch.
                Task t1 = new Task(() => { WriteFpDownLoadOFF(); });
                t1.Start();
                Task t2 = new Task(() =>
                {
                    WriteFpUpLoadOFF();

                });
                t2.Start();
                Task t3 = new Task(() => { WriteSysteReady("0"); });
                t3.Start();
                Business.Common.SystemClass.LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();
                InitScaleQueue_ChannelNO();

                // Pending work commands are dropped and metering control returns to its default
                // before UpdateQueue runs.
                listWorkCommandModels.Clear();
                meteringControl = MeteringControl.MeteringDefault;
                
                UpdateQueue();

                // Dispatcher.Invoke runs the assignment synchronously on the thread that owns
                // btnStart, so MState is changed there rather than on the calling thread.
                btnStart.Dispatcher.Invoke(new Action(() =>
                     {
                         MState = StateMachine.IDLE;
                     }));
                //状态切换为IdLE
                
            }
            catch (Exception exc)
            {

                Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);
            }
        }

        /// <summary>
        /// Reset started from the PC. It logs the reset, clears the download, upload and ready
        /// signals on separate tasks, and reinitialises the devices, work-order number and scale
        /// queue before emptying the work command list. The FpPCRest completion handler calls it
        /// before PCUnRest.
        /// </summary>
        void RestFunction()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC  启动复归");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateWrite);
                Task t1 = new Task(() => { WriteFpDownLoadOFF(); });
                t1.Start();
                Task t2 = new Task(() =>
                {
                    WriteFpUpLoadOFF();

                });
                t2.Start();
                Task t3 = new Task(() => { WriteSysteReady("0"); });
                t3.Start();
                Business.Common.SystemClass.LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();
                InitScaleQueue_ChannelNO();

                listWorkCommandModels.Clear();
                meteringControl = MeteringControl.MeteringDefault;

                UpdateQueue();
            }
            catch (Exception exc)
            {

                Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);
            }
        }
        /// <summary>
        /// First step of the PC reset pulse: writes 1 to the PCRest address and waits on RestON,
        /// using the same 3000 ms poll and BackgroundWorker retry as AutoManualWrite.
        /// </summary>
        private void FpPCRestON()
        {
            try
            {
                // Cleared first so only the completion of this write can end the poll.
                RestON = false;
                string startFloatAddress;
                startFloatAddress = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices
                    .Where(d => d.Title == "PCRest").FirstOrDefault().IO_Address;
                ((FatekProtocolYH)FpPCRest).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo,
                    DeviceService.CommandCode.HEX45H_WriteNS_ASCII, startFloatAddress, new string[] { "1" });

                Task t = new Task(() =>
                {
                    int count = 0;
                    while (count * 100 < 3000)
                    {
                        if (RestON)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        count++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null) t.Dispose();
                }
                // No completion within the poll window: the whole write is sent again from a
                // BackgroundWorker thread.
                if (!RestON)
                {
                    try
                    {
                        BackgroundWorker backgroundWorker = null;
                        using (backgroundWorker = new BackgroundWorker())
                        {
                            backgroundWorker.DoWork += (send, args) =>
                            {
                                FpPCRestON();
                            };
                            backgroundWorker.RunWorkerCompleted += (e, ev) =>
                            {
                            };
                            backgroundWorker.RunWorkerAsync();
                        }
                    }
                    catch (Exception exc)
                    {
                        Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception exc)
            {
                Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);

            }
        }
        /// <summary>
        /// Completion of the PCRest=1 write. Besides ending the poll in FpPCRestON, it starts the
        /// rest of the reset on a BackgroundWorker, so this callback returns without waiting for
        /// it.
        /// </summary>
        private void FpPCRest_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                RestON = true;
                arrLog = new ArrayList();
                arrLog.Add("PC 复归信号 ON");

                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateWrite);

                try
                {
                    BackgroundWorker backgroundWorker = null;
                    using (backgroundWorker = new BackgroundWorker())
                    {
                        backgroundWorker.DoWork += (send, args) =>
                        {
                            // Order matters: the reset work runs while PCRest is still 1, the
                            // signal is held about 2000 ms longer, and only then is it written
                            // back to 0.
                            RestFunction();
                            Thread.Sleep(2000);
                            PCUnRest();
                        };
                        backgroundWorker.RunWorkerCompleted += (e, ev) =>
                        {

                        };
                        backgroundWorker.RunWorkerAsync();
                    }
                }
                catch (Exception exc)
                {
                    Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);
                }

            }
            catch (Exception exc)
            {
                Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);

            }
        }

        /// <summary>
        /// Second step of the pulse: writes 0 to the same PCRest address, polling RestOFF and
        /// retrying the same way as FpPCRestON.
        /// </summary>
        private void PCUnRest()
        {
            try
            {
                RestOFF = false;
                string startFloatAddress;
                startFloatAddress = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices
                    .Where(d => d.Title == "PCRest").FirstOrDefault().IO_Address;
                ((FatekProtocolYH)FpPCUnRest).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo,
                  DeviceService.CommandCode.HEX45H_WriteNS_ASCII, startFloatAddress, new string[] { "0" });

                Task t = new Task(() =>
                {
                    int count = 0;
                    while (count * 100 < 3000)
                    {
                        if (RestOFF)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        count++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null) t.Dispose();
                }
                // No completion within the poll window: the 0 is written again from a
                // BackgroundWorker thread.
                if (!RestOFF)
                {
                    try
                    {
                        BackgroundWorker backgroundWorker = null;
                        using (backgroundWorker = new BackgroundWorker())
                        {
                            backgroundWorker.DoWork += (send, args) =>
                            {
                                PCUnRest();
                            };
                            backgroundWorker.RunWorkerCompleted += (e, ev) =>
                            {

                            };
                            backgroundWorker.RunWorkerAsync();
                        }
                    }
                    catch (Exception exc)
                    {
                        Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception exc)
            {
                Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);

            }
        }

        /// <summary>
        /// Completion of the PCRest=0 write. It logs the write, ends PCUnRest's poll and puts the
        /// state machine back to IDLE, which finishes the PC-initiated reset.
        /// </summary>
        private void FpPCUnRest_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 复归信号 OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateWrite);
                RestOFF = true;
                btnStart.Dispatcher.Invoke(new Action(() =>
                     {
                         MState = StateMachine.IDLE;
                     }));


            }
            catch (Exception exc)
            {
                Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);

            }
        }



        /// <summary>
        /// Handshake points changed. Every point and value is logged, and a download starts only
        /// when all reported values are the string "0". An empty dictionary also passes, because 0
        /// matches against 0 entries compares equal.
        /// </summary>
        private void RMMDownloadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            try
            {
                arrLog = new ArrayList();
                foreach (string PointAddress in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + PointAddress + " " + DeviceValue[PointAddress]);
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ValueChange);


                // For example, {A:"0", B:"1"} gives one match against two entries, so nothing is
                // started.
                var cc = from c in DeviceValue
                         where c.Value == "0"
                         select c;
                if (cc.Count() == DeviceValue.Count)
                {
                    // In manual running mode the change is only logged and no download is
                    // triggered.
                    if (runningType == RunningType.Manual) return;

                    arrLog = new ArrayList();
                    arrLog.Add("开始下载配方");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateWrite);
                    // WriteFpDownLoadON blocks until its write completes or times out, so MState
                    // becomes RUNNING only afterwards, even when a retry was handed to a
                    // BackgroundWorker.
                    WriteFpDownLoadON();
                    btnStart.Dispatcher.Invoke(new Action(() =>
                    {
                        MState = StateMachine.RUNNING;
                    }));
                }

            }
            catch (Exception exc)
            {

                Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);
            }
        }

        /// <summary>
        /// Sets both the INDownLoad and DownLoadComplete points to 1 in a single mixed-write
        /// command. It then waits on isDownLoadON and retries the same way as the other writes.
        /// </summary>
        private void WriteFpDownLoadON()
        {
          
            try
            {
                isDownLoadON = false;
                string startRealAddress;
                string startFloatAddress;
                startRealAddress = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices
                    .Where(d => d.Title == "INDownLoad").FirstOrDefault().IO_Address;
                startFloatAddress = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices
                    .Where(d => d.Title == "DownLoadComplete").FirstOrDefault().IO_Address;
                ((FatekProtocolYH)FpDownLoadON).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo,DeviceService.CommandCode.HEX49H_WriteMix_ASCII, new string[,] {{startRealAddress,"1"},{startFloatAddress,"1"}});
                
                Task t = new Task(() =>
                {
                    int count = 0;
                    while (count * 100 < 3000)
                    {
                        if (isDownLoadON)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        count++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null) t.Dispose();
                }
                // No completion within the poll window: both points are written again from a
                // BackgroundWorker thread.
                if (!isDownLoadON)
                {
                    try
                    {
                        BackgroundWorker backgroundWorker = null;
                        using (backgroundWorker = new BackgroundWorker())
                        {
                            backgroundWorker.DoWork += (send, args) =>
                            {
                                WriteFpDownLoadON();
                            };
                            backgroundWorker.RunWorkerCompleted += (e, ev) =>
                            {
                            };
                            backgroundWorker.RunWorkerAsync();
                        }
                    }
                    catch (Exception exc)
                    {
                        Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);
                    }
                }
                else
                {
                    return;
                }

            }

            catch (Exception exc)
            {
                Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);

            }
        }

        /// <summary>
        /// Completion of the download-ON write. It ends the poll, calls WriteFormulaDetail, then
        /// logs each returned point with its value passed through Convert16To10.
        /// </summary>
        private void FpDownLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isDownLoadON = true;
                 
                    // WriteFormulaDetail runs before the logging, so an exception from it skips
                    // both log writes and goes to the error log.
                    WriteFormulaDetail();
                
                arrLog = new ArrayList();
                foreach (string PointAddress in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + PointAddress + "  ON 返回值   " +
                        global::Common.Function.GetIns().Convert16To10(pointValue[PointAddress]));

                }

                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ValueChange);
                // The message is appended to the same list, so the OperateWrite entry repeats the
                // point lines logged just above plus this line.
                arrLog.Add("开始下载配方信号 ON ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateWrite);

            }
            catch (Exception exc)
            {
                Log.GetIns().WriteErrorLog(exc, Log.LogType.DeviceError);

            }
        }



    }

}
