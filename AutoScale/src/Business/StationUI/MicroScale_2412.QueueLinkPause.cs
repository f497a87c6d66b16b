/*
 * Runs a weighing station's link to its PLC: shared queue and batch events, setup of the scale
 * queue, a background link check, and a PC pause signal. The link check sends a loopback on a loop
 * and waits for its completion handler to set a flag; if no reply comes, the station goes into the
 * Error state. PauseON and PauseOFF write the PCPaused point and then poll a flag that only their
 * write-complete handlers set, starting another attempt when no confirmation arrives. The flags
 * isState, isPauseON and isPauseOFF are shared between the worker threads and those handlers.
 */
using AutoScale.Business.Common;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using Common;
using DeviceService;
using DriverServiceEx;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale_2412.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412 : UserControl
    {
        #region DataHandle


        /// <summary>
        /// Static event, so every instance shares one list of subscribers, held in the static
        /// queueChangeHandler field.
        /// </summary>
        public static event QueueChangeEventArgs QueueChange
        {
            add { queueChangeHandler += value; }
            remove { queueChangeHandler -= value; }
        }

        public static void UpdateQueue()
        {
            try
            {
                // Subscribers run on a new task, so the caller does not wait for them. The catch
                // below only covers creating and starting the task; an exception thrown by a
                // subscriber stays inside the task and is not logged here.
                var t = new Task(() =>
                {
                    if (queueChangeHandler != null)
                    {
                        queueChangeHandler();
                    }
                });
                t.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Also static: subscribers are kept in batchCompleteHandler and shared by all instances;
        /// nothing in this part raises it.
        /// </summary>
        public static event BatchCompleteEventArgs BatchComplete
        {
            add { batchCompleteHandler += value; }
            remove { batchCompleteHandler -= value; }
        }

        #endregion DataHandle

        private bool InitScaleQueue_ChannelNO()
        {
            try
            {
                // Two barrels per scale. ScaleIndex is filled in reverse, so with BarrelNum 8 it
                // becomes {3,2,1,0}. An odd count is rounded down by integer division, so 7
                // barrels give 3 scales.
                MicroScale_2412.ScaleIndex = new int[BarrelNum / 2];
                int _index = 0;
                for (int i = ScaleIndex.Length - 1; i >= 0; i--)
                {
                    MicroScale_2412.ScaleIndex[_index] = i;
                    _index++;
                }

                // One label per barrel, zero-padded and counted from 1. With 8 barrels this gives
                // "NO.01" through "NO.08".
                strChannelNo = new string[BarrelNum];
                for (int i = 0; i < strChannelNo.Length; i++)
                {
                    strChannelNo[i] = "NO." + (i + 1).ToString("00");
                }

                // Cleared first so that running setup again does not add a second set of models to
                // the queue.
                qScaleSchedulingModels.Clear();
                for (int j = 0; j < BarrelNum / 2; j++)
                {
                    // ScaleModel is overwritten on each pass, so after the loop it refers to the
                    // last model put in the queue.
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
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                return false;
            }
        }

        #region Realtime Alarm

        /// <summary>
        /// 通讯检查
        /// </summary>
        private void TestPLCState()
        {
            try
            {
                // Runs without end on its own task; each pass is one link check.
                Task t = new Task(() =>
                   {
                       while (true)
                       {
                           try
                           {
                           // The first pass waits for whatever sleepTime held on entry. Every
                           // later pass waits 5000 ms, because both the normal path and the catch
                           // set it.
                           Thread.Sleep(sleepTime);
                           // Cleared before the loopback is sent, so that only a reply to this
                           // pass can set it; FpConnectionStatus_LoopBackComplete sets it.
                           isState = false;

                           GC.Collect();

                           ((FatekProtocolYH)FpConnectionStatus).LoopBack(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.ABC, "ABC");

                           sleepTime = 5000;
                           // Checks the flag every 100 ms for up to 50 checks, which is about 5 s.
                           // A reply ends the wait early and skips the disconnect below.
                           for (int i = 0; i * 100 < 5000; i++)
                           {
                               if (isState)
                               {
                                   break;
                               }
                               Thread.Sleep(100);
                           }

                           if (isState)
                           {
                               continue;
                           }
                           else
                           {
                               // No reply within the window is treated the same as a failed send:
                               // the link is reported as down.
                               isPLCStateChange(false);
                           }
                           }
                           catch (Exception ex)
                           {
                               global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                               // The next check waits 5000 ms too, so a failure on the first pass
                               // does not loop without a pause.
                               sleepTime = 5000;
                               isPLCStateChange(false);
                           }
                       }
                   });
                t.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 通讯检查返回值
        /// </summary>
        /// <param name="pointValue"></param>
        private void FpConnectionStatus_LoopBackComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // An empty reply does not count as a sign of a live link; only a reply with at
                // least one value sets the flag.
                if (pointValue.Count > 0)
                {
                    isState = true;

                    isPLCStateChange(true);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 通讯是否状态是否改变
        /// </summary>
        /// <param name="isConnection"></param>
        private void isPLCStateChange(bool isConnection)
        {
            try
            {
                // Stored on every call, including repeated calls with the same value.
                isCurrentConnection = isConnection;
                if (isConnection)//通讯正常
                {
                    // Recovery work runs only when the station was put into Error; a link that
                    // comes back while in any other state changes nothing else.
                    if (RunningState == StateMachine.Error)
                    {
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            // Assigning MState to itself runs its setter again on the UI thread
                            // with the current value, so the setter's work for that state is done
                            // again.
                            MState = MState;
                        }));

                        switch (runningType)
                        {
                            case RunningType.AUTO:
                                this.showButton(1);
                                break;

                            case RunningType.Manual:
                                this.showButton(2);
                                break;
                        }
                    }
                }
                else//通讯异常
                {
                    // The guard keeps repeated failures from resetting the state and buttons on
                    // every pass. Both the static RealTimeValue_2412.runningState and this
                    // instance's RunningState are set, so the two stay in step.
                    if (RunningState != StateMachine.Error)
                    {
                        RealTimeValue_2412.runningState = StateMachine.Error;
                        RunningState = StateMachine.Error;
                        this.showButton(0);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        private void PauseON()
        {
            try
            {
                // Cleared before the write, so that only a completion for this write can end the
                // wait below.
                isPauseON = false;

                // If the "Interaction" group or the "PCPaused" device is missing, the dereference
                // throws and the catch logs it. In that case no retry is started.
                Device d = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(x => x.Title == "PCPaused").FirstOrDefault();//PC暂停检查讯号ON

                ((FatekProtocolYH)FpPauseON).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.C, d.IO_Address, new string[] { "1" });

                // Polls every 100 ms for up to 30 checks, about 3 s, ending early once
                // FpPauseON_WriteSeriesDataComplete sets isPauseON.
                Task t = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isPauseON)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                });

                // Wait blocks the calling thread until the poll finishes, so PauseON returns only
                // after confirmation or after the full 3 s.
                using (Task task = t)
                {
                    task.Start();
                    task.Wait();
                }

                // Without confirmation, PauseON is called again on a BackgroundWorker thread. That
                // call writes "1" again and waits again, so attempts repeat about every 3 s until
                // a write completes.
                if (isPauseON == false)
                {
                    System.ComponentModel.RunWorkerCompletedEventHandler tmpRWCEvent = null;
                    using (System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker())
                    {
                        bw.DoWork += (object send, System.ComponentModel.DoWorkEventArgs args) => { PauseON(); };
                        // The completion handler unsubscribes itself through the captured
                        // variable, which is assigned in the same expression that subscribes it.
                        bw.RunWorkerCompleted += tmpRWCEvent = (object send, System.ComponentModel.RunWorkerCompletedEventArgs args) =>
                        {
                            if (tmpRWCEvent != null)
                                bw.RunWorkerCompleted -= tmpRWCEvent;
                        };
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
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// PauseON 填写值完成处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpPauseON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Setting this ends PauseON's polling loop, so no further attempt is started.
                isPauseON = true;

                //PC命令暂停
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    // The state change runs through the button's Dispatcher, because this handler
                    // is not called on the UI thread.
                    MState = StateMachine.Pause;
                }));

                arrLog = new ArrayList();
                arrLog.Add("PC 暂停 讯号 ON");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Visit);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Mirrors PauseON on the same PCPaused point, but writes "0" and waits on isPauseOFF,
        /// which FpPauseOFF_WriteSeriesDataComplete sets.
        /// </summary>
        private void PauseOFF()
        {
            try
            {
                isPauseOFF = false;

                Device d = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(x => x.Title == "PCPaused").FirstOrDefault();//PC暂停检查讯号OFF

                ((FatekProtocolYH)FpPauseOFF).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.C, d.IO_Address, new string[] { "0" });

                Task t = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isPauseOFF)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                });

                using (Task task = t)
                {
                    task.Start();
                    task.Wait();
                }

                // Same retry as PauseON: another full PauseOFF runs on a worker thread until a
                // write completes.
                if (isPauseOFF == false)
                {
                    System.ComponentModel.RunWorkerCompletedEventHandler tmpRWCEvent = null;
                    using (System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker())
                    {
                        bw.DoWork += (object send, System.ComponentModel.DoWorkEventArgs args) => { PauseOFF(); };
                        bw.RunWorkerCompleted += tmpRWCEvent = (object send, System.ComponentModel.RunWorkerCompletedEventArgs args) =>
                        {
                            if (tmpRWCEvent != null)
                                bw.RunWorkerCompleted -= tmpRWCEvent;
                        };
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
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// PauseOFF 填写值完成处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpPauseOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Ends PauseOFF's wait. The state then returns to RUNNING, whatever state it held
                // before the pause.
                isPauseOFF = true;

                //暂停解除
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    MState = StateMachine.RUNNING;
                }));

                arrLog = new ArrayList();
                arrLog.Add("PC 暂停 讯号 OFF");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Visit);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 开启任务获取实时报警
        /// </summary>
        private void GetRealTimeAlarm()
        {
            try
            {
                // The TotalAlarm device is looked up on the calling thread. A missing group or
                // device throws here and is logged, and no alarm task is started.
                Device RealTimeAlarm = this.deviceService.listGroups.Where(g => g.Name == "PLCAlarm").ToList().FirstOrDefault().listDevices.Where(d => d.Title == "TotalAlarm").FirstOrDefault();//实时报警

                //判断实时报警
                Task t = new Task(() => this.txtAlarmCheck(RealTimeAlarm));
                t.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        #endregion Realtime Alarm
    }
}
