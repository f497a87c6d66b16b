/*
 * Handles the PC side of a handshake with a PLC through the Fatek protocol objects. Each sender
 * writes a point in the "Interaction" device group, then polls a shared flag for about 3 seconds;
 * the matching completion handler sets that flag, and if it stays false the sender runs itself
 * again on a BackgroundWorker. A background loop sends a loopback probe and waits for its
 * completion handler to set isState, and the result feeds isPLCStateChange, which puts
 * RunningState into Error on loss and restores the buttons when the link returns. The file also
 * builds the scale scheduling queue and channel labels from BarrelNum, raises the static
 * QueueChange event off-thread, and shows alarm details on the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Threading;
using DeviceService;


using AutoScale.Business;
using AutoScale.Model;
using AutoScale.Business.Common;
using AutoScale.Business.PropertyUI;
using System.Threading.Tasks;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScale_2412PCMS.xaml 的互動邏輯
    /// </summary>
    public partial class MicroScale_2412PCMS : UserControl
    {
        /// <summary>
        /// 送“PCMS 確認”動作給PLC
        /// </summary>
        void PCReady(string strValue)
        {
            try
            {
                // Cleared before the write so that only a completion arriving after this call can
                // end the wait below; FpSystemReady_WriteSeriesDataComplete sets it back to true.
                isReady = false;
                // The "PCReady" point in the "Interaction" group supplies the IO_Address that
                // receives strValue in the write below.
                AutoScale.Business.Common.SystemClass.Device deviceTemp = deviceService.listGroups
                    .Where(g => g.Name == "Interaction").ToList().FirstOrDefault()
                    .listDevices.Where(t => t.Title == "PCReady").FirstOrDefault();

                //送上位机确认信号给PLC
                ((FatekProtocolYH)FpSystemReady).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Read_Connection_status, deviceTemp.IO_Address, new string[] { strValue });


                // Polls every 100 ms for at most 30 checks (i from 0 to 29, since 30 * 100 =
                // 3000), so the wait lasts about 3 seconds and returns early once isReady turns
                // true.
                using (Task task = new Task(() =>
                {
                    for (int i = 0; (i * 100) < 3000; i++)
                    {
                        if (isReady)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }))
                {
                    // Wait blocks the calling thread until the poll ends, so PCReady does not
                    // return before the reply or the timeout.
                    task.Start();
                    task.Wait();
                }

                //逾時3秒會 再送一次
                if (!isReady)
                {
                    try
                    {
                        // On timeout, PCReady runs again on a worker thread with the same
                        // strValue, so the write and the 3-second wait repeat until isReady is
                        // set; this call returns right after starting the worker.
                        using (BackgroundWorker worker = new BackgroundWorker())
                        {
                            worker.DoWork += (send, args) =>
                            {
                                PCReady(strValue);
                            };
                            worker.RunWorkerCompleted += (send, args) =>
                            {
                            };
                            worker.RunWorkerAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }
        }

        /// <summary>
        /// 送“PCS Ready”
        /// </summary>
        void FpSystemReady_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Set first so that PCReady's wait ends even if building the log below throws.
                isReady = true;
                arrLog = new ArrayList();
                // Logs one startup line per point in the reply, each value passed through
                // Convert16To10.
                foreach (string pointName in pointValue.Keys)
                {
                    arrLog.Add(StationName + " 系统启动 " + pointName + " " + global::Common.Function.GetIns().Convert16To10(pointValue[pointName]));
                }
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.StartUp);

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }
        }
        /// <summary>
        /// Sizes the per-scale and per-channel structures from BarrelNum and returns false only
        /// after logging an exception; integer division drops an odd remainder, so 5 barrels give 2
        /// scales.
        /// </summary>
        bool InitScaleQueue_ChannelNO()
        {
            try
            {
                // ScaleIndex is filled in reverse: for BarrelNum = 8 it becomes {3, 2, 1, 0}, so
                // position j holds Length - 1 - j.
                ScaleIndex = new int[BarrelNum / 2];
                int j = 0;
                for (int i = ScaleIndex.Length - 1; i >= 0; i--)
                {
                    ScaleIndex[j] = i;
                    j++;
                }

                //NO. 柱號
                strChannelNo = new string[BarrelNum];
                for (int i = 0; i < strChannelNo.Length; i++)
                {
                    // Labels are 1-based and padded to two digits: index 0 gives "NO.01" and index
                    // 11 gives "NO.12"; from 100 up the number just grows wider.
                    strChannelNo[i] = "NO." + (i + 1).ToString("00");
                }

                // Clearing first makes a repeated call rebuild the queue instead of appending to
                // it.
                qScaleSchedulingModels.Clear();
                //通道數的一半
                for (int i = 0; i < (BarrelNum / 2); i++)
                {
                    // Each entry starts not weighing with two empty formula lists; ScaleModel is
                    // reassigned on every pass, so after the loop it refers to the last entry
                    // enqueued.
                    ScaleModel = new ScaleSchedulingNotify();
                    ScaleModel.listFormulaModels = new List<FormulaModel>();
                    ScaleModel.listOutsideFormulaModels = new List<FormulaModel>();
                    ScaleModel.isWeighing = false;
                    qScaleSchedulingModels.Enqueue(ScaleModel);

                }
                return true;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
                return false;
            }
        }
        /// <summary>
        /// 確認PC與PLC的連線狀態
        /// </summary>
        void TestPLCState()//回送連線-讀取
        {
            try
            {

                // The probe loop never ends and is not awaited, so TestPLCState returns right
                // after starting it; the first probe waits the current sleepTime and every later
                // one 5000 ms.
                Task task = new Task(() =>
                {
                    while (true)
                    {
                        try
                        {
                        Thread.Sleep(sleepTime);
                        // Cleared before the loopback so that only
                        // FpConnectionStatus_LoopBackComplete answering this probe can set it.
                        isState = false;
                        GC.Collect();
                        ((FatekProtocolYH)FpConnectionStatus).LoopBack(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LoopBack, "ABC");


                        sleepTime = 5000;
                        // Waits up to about 5 seconds in 100 ms steps (50 checks); the break
                        // leaves only this wait, not the outer loop.
                        for (int j = 0; (j * 100) < 5000; j++)
                        {
                            if (isState)
                            {
                                break;
                            }
                            Thread.Sleep(100);
                        }
                        // Only the loss of a reply is reported here; a connected report comes from
                        // the loopback completion handler.
                        if (!isState)
                        {
                            isPLCStateChange(false);//告知UI狀態
                        }
                        }
                        catch (Exception ex)
                        {
                            // Any error in a probe, such as a Port that int.Parse rejects, is
                            // reported as a lost connection, and the loop continues with the next
                            // probe.
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
                            sleepTime = 5000;
                            isPLCStateChange(false);
                        }

                    }
                });
                task.Start();

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }
        }

        void FpConnectionStatus_LoopBackComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Only a non-empty reply counts as connected; an empty dictionary leaves isState
                // false, so the probe loop times out and reports a loss.
                if (pointValue.Count > 0)
                {
                    isState = true;
                    isPLCStateChange(true);//告知UI狀態
                }

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }

        }
        /// <summary>
        /// Records the latest state in isCurrentConnection on every call but acts only on
        /// transitions: true changes the UI only when RunningState is Error, and false only when it
        /// is not yet Error, so repeated reports do nothing more.
        /// </summary>
        void isPLCStateChange(bool isConnection)
        {
            try
            {
                isCurrentConnection = isConnection;
                if (isConnection)
                {
                    if (RunningState == StateMachine.Error)
                    {
                        // The self-assignment of MState goes through btnStart's Dispatcher, so
                        // whatever is tied to MState runs on the UI thread.
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            MState = MState;
                        }));

                        // AUTO leads to showButton(1) and Manual to showButton(2); any other
                        // runningType leaves the buttons as they are, and RunningState itself is
                        // not changed in this branch.
                        switch (runningType)
                        {
                            case RunningType.AUTO:
                                showButton(1);
                                break;
                            case RunningType.Manual:
                                showButton(2);
                                break;

                        }

                        //實際動作還原 
                    }
                }
                else
                {
                    if (RunningState != StateMachine.Error)
                    {
                        // The shared RealTimeValue_2412MS state and this control's RunningState
                        // both become Error before showButton(0) is called.
                        AutoScale.Business.Common.SystemClass.RealTimeValue_2412MS.runningState = StateMachine.Error;
                        RunningState = StateMachine.Error;
                        showButton(0);
                        //實際不做動作
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }
        }

        /// <summary>
        /// 暫停On 顯示暫停.OFF 允許繼續運轉
        /// </summary>
        void PauseON()
        {
            try
            {
                // Same handshake as PCReady, writing "1" to the "PCPaused" point; cleared first so
                // that only the FpPauseON completion can end the wait.
                isPauseON = false;
                AutoScale.Business.Common.SystemClass.Device deviceTemp = deviceService.listGroups
                    .Where(g => g.Name == "Interaction").ToList().FirstOrDefault()
                    .listDevices.Where(t => t.Title == "PCPaused").FirstOrDefault();
                //送上位机確認信号给PLC
                ((FatekProtocolYH)FpPauseON).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Read_Connection_status, deviceTemp.IO_Address, new string[] { "1" });

                // About 3 seconds at most: 30 checks, 100 ms apart, ending early once isPauseON
                // turns true.
                using (Task task = new Task(() =>
                {
                    for (int i = 0; (i * 100) < 3000; i++)
                    {
                        if (isPauseON)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }


                if (!isPauseON)
                {
                    try
                    {
                        // Repeats the whole of PauseON on a worker thread until
                        // FpPauseON_WriteSeriesDataComplete sets isPauseON.
                        using (BackgroundWorker worker = new BackgroundWorker())
                        {
                            worker.DoWork += (send, args) =>
                            {
                                PauseON();
                            };
                            worker.RunWorkerCompleted += (send, args) =>
                            {
                            };
                            worker.RunWorkerAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }
        }

        void FpPauseON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Set before the UI update so that PauseON's wait ends even if the dispatcher call
                // throws.
                isPauseON = true;
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    // Runs through btnStart's Dispatcher, so MState changes to Pause on the UI
                    // thread.
                    MState = StateMachine.Pause;
                }));

                arrLog = new ArrayList();
                arrLog.Add("PC 暂停 讯号 ON");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Action);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }
        }

        void PauseOFF()
        {
            try
            {
                // Writes "0" to the same "PCPaused" point that PauseON sets to "1"; isPauseOFF
                // pairs with FpPauseOFF the way isPauseON pairs with FpPauseON.
                isPauseOFF = false;

                AutoScale.Business.Common.SystemClass.Device deviceTemp = deviceService.listGroups
                    .Where(g => g.Name == "Interaction").ToList().FirstOrDefault()
                    .listDevices.Where(t => t.Title == "PCPaused").FirstOrDefault();
                //送上位机確認信号给PLC
                ((FatekProtocolYH)FpPauseOFF).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Read_Connection_status, deviceTemp.IO_Address, new string[] { "0" });




                // About 3 seconds at most, in 30 checks 100 ms apart, ending early once isPauseOFF
                // turns true.
                using (Task task = new Task(() =>
                {
                    for (int i = 0; (i * 100) < 3000; i++)
                    {
                        if (isPauseOFF)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }

                //逾時3秒會 再送一次
                if (!isPauseOFF)
                {
                    try
                    {
                        // Repeats the whole of PauseOFF on a worker thread until
                        // FpPauseOFF_WriteSeriesDataComplete sets isPauseOFF.
                        using (BackgroundWorker worker = new BackgroundWorker())
                        {
                            worker.DoWork += (send, args) =>
                            {
                                PauseOFF();
                            };
                            worker.RunWorkerCompleted += (send, args) =>
                            {
                            };
                            worker.RunWorkerAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }
        }

        void FpPauseOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Set before the UI update so that PauseOFF's wait ends even if the dispatcher
                // call throws.
                isPauseOFF = true;
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    // Returns the UI state to RUNNING on the UI thread, the counterpart of Pause
                    // in FpPauseON_WriteSeriesDataComplete.
                    MState =StateMachine.RUNNING;
                }));

                arrLog = new ArrayList();
                arrLog.Add("PC 暂停 讯号 OFF");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Action);

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }
        }

        /// <summary>
        /// Static, so a subscriber hears every instance; UpdateQueue raises QueueChange.
        /// </summary>
        public static event QueueChangeEventArgs QueueChange;
        public static event BatchCompleteEventArgs BatchComplete;

        /// <summary>
        /// Raises QueueChange on a started task and returns without waiting; exceptions thrown by
        /// handlers occur inside the task, so this catch does not see them.
        /// </summary>
        public static void UpdateQueue()
        {
            try
            {
                Task task = new Task(() =>
                {
                    // With no subscribers, QueueChange is null and nothing happens.
                    if (QueueChange != null)
                    {
                        QueueChange();
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }
        }

        /// <summary>
        /// 獲取PLC真實警告與UI上警告顯示不同
        /// </summary>
        void GetRealTimeAlarm()
        {
            try
            {
                AutoScale.Business.Common.SystemClass.Device RealTimeAlarm = deviceService.listGroups
                     .Where(g => g.Name == "PLCAlarm").ToList().FirstOrDefault()
                     .listDevices.Where(t => t.Title == "TotalAlarm").FirstOrDefault();


                // The task only hands work to the UI thread through Invoke, so it stays blocked
                // for as long as the modal dialog is open.
                Task task = new Task(() =>
                {
                    try
                    {
                        // Shows the buffered alarm set while isAlarm is true; otherwise falls back
                        // to the real-time alarm button handler. Both run on the UI thread.
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                        if (AutoScale.Business.Common.SystemClass.RealTimeValue_2412MS.isAlarm)
                        {
                            // ToList takes a copy of alarmHashSet at this moment; alarms added to
                            // the set later do not appear in the open dialog.
                            ScaleSupplementaryAlarmWindow ssaw = new ScaleSupplementaryAlarmWindow(AutoScale.Business.Common.SystemClass.RealTimeValue_2412MS.alarmHashSet.ToList(), "");
                            ssaw.ShowDialog();
                        }
                        else
                        {
                            btnRealTimeAlarm_Click(null, null);
                        }
                        }));
                    }
                    catch (Exception ex)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
                    }

                }
               );
                task.Start();

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Record);
            }
        }
    }
}
