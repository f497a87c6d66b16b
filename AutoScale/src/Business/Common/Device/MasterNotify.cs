/*
 * Runs a four-signal handshake with a PLC for one group of devices. It sets Start, then sets
 * Request, waits for Receive to read 1, clears Request, waits for Complete to read 0, clears
 * Start, and finally raises DeviceActionComplete with "0". Each step is started from the
 * completion callback of the step before it. One protocol object per step keeps those callbacks
 * apart. Each step clears its own bool flag when it begins and its callback sets it again; the
 * waits and polling loops watch these shared flags, and InitLoad sets all of them back to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;
using Common;
using DeviceService.NetWork.ReceiveEvent;
using DeviceService;
using DeviceService.NetWork;
using AutoScale.Business.Common.SystemClass;
using System.Data;
using System.Collections;

namespace AutoScale.Business.Common.Device
{
    /// <summary>
    /// The group is expected to hold devices titled "Start", "Request", "Receive" and "Complete".
    /// Each step finds its device by Title and uses that device's IO_Address for the read or write.
    /// </summary>
    public class MasterNotify
    {
        /// <summary>
        /// Interlock Notify Group
        /// </summary>
        Group NotifyGroup = null;
        /// <summary>
        /// IP
        /// </summary>
        string IP = "";
        /// <summary>
        /// Port
        /// </summary>
        string Port = "";
        /// <summary>
        /// StationNo
        /// </summary>
        string StationNo = "";
        /// <summary>
        /// Event delegate
        /// </summary>
        /// <param name="ActionEventArgs">0:Complete,1:Error</param>
        public delegate void DeviceActionEventArgs(string ActionEventArgs);
        /// <summary>
        /// Event delegate
        /// </summary>
        DeviceActionEventArgs DeviceActionEventArg;
        /// <summary>
        /// Event DeviceAction
        /// </summary>
        public event DeviceActionEventArgs DeviceActionComplete
        {
            // The "1" result is raised on the caller's thread from DeviceAction. The "0" result is
            // raised from the Start OFF write callback, so handlers run on whatever thread the
            // protocol object uses for that callback.
            add { DeviceActionEventArg += value; }
            remove { DeviceActionEventArg -= value; }
        }
        /// <summary>
        /// List log
        /// </summary>
        ArrayList arrLog = new ArrayList();
        /// <summary>
        /// PLC Fatek communication protocols FpStartON
        /// </summary>
        FatekProtocol FpStartON;
        /// <summary>
        /// PLC Fatek communication protocols FpStartOFF
        /// </summary>
        FatekProtocol FpStartOFF;
        /// <summary>
        /// PLC Fatek communication protocols FpRequestON
        /// </summary>
        FatekProtocol FpRequestON;
        /// <summary>
        /// PLC Fatek communication protocols FpRequestOFF
        /// </summary>
        FatekProtocol FpRequestOFF;
        /// <summary>
        /// PLC Fatek communication protocols FpReceive
        /// </summary>
        FatekProtocol FpReceive;
        /// <summary>
        /// PLC Fatek communication protocols FpComplete
        /// </summary>
        FatekProtocol FpComplete;
        /// <summary>
        /// isStartON
        /// </summary>
        bool isStartON = true;
        /// <summary>
        /// isStartOFF
        /// </summary>
        bool isStartOFF = true;
        /// <summary>
        /// isRequestON
        /// </summary>
        bool isRequestON = true;
        /// <summary>
        /// isRequestOFF
        /// </summary>
        bool isRequestOFF = true;
        /// <summary>
        /// isReceive
        /// </summary>
        bool isReceive = true;
        /// <summary>
        /// isComplete
        /// </summary>
        bool isComplete = true;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="NotifyGroup">Notificacion del grupo</param>
        /// <param name="IP">IP</param>
        /// <param name="Port">Port</param>
        /// <param name="StationNo">StationNo</param>
        public MasterNotify(Group NotifyGroup, string IP, string Port, string StationNo)
        {
            this.NotifyGroup = NotifyGroup;
            this.IP = IP;
            this.Port = Port;
            this.StationNo = StationNo;
            // Each step gets its own protocol object and handler, so an acknowledgement is tied to
            // the step that issued it. The four writers hook write completion and the two pollers
            // hook read completion.
            FpStartON = new FatekProtocol();
            ((FatekProtocolYH)FpStartON).WriteSeriesDataComplete += new PLCRespondHandler(FpStartON_WriteSeriesDataComplete);
            FpStartOFF = new FatekProtocol();
            ((FatekProtocolYH)FpStartOFF).WriteSeriesDataComplete += new PLCRespondHandler(FpStartOFF_WriteSeriesDataComplete);
            FpRequestON = new FatekProtocol();
            ((FatekProtocolYH)FpRequestON).WriteSeriesDataComplete += new PLCRespondHandler(FpRequestON_WriteSeriesDataComplete);
            FpRequestOFF = new FatekProtocol();
            ((FatekProtocolYH)FpRequestOFF).WriteSeriesDataComplete += new PLCRespondHandler(FpRequestOFF_WriteSeriesDataComplete);
            FpReceive = new FatekProtocol();
            ((FatekProtocolYH)FpReceive).ReadSeriesDataComplete += new PLCRespondHandler(FpReceive_ReadSeriesDataComplete);
            FpComplete = new FatekProtocol();
            ((FatekProtocolYH)FpComplete).ReadSeriesDataComplete += new PLCRespondHandler(FpComplete_ReadSeriesDataComplete);
        }
        /// <summary>
        /// Inicio de notificacion
        /// </summary>
        public void DeviceAction()
        {
            try
            {
                // Requires a group with at least four devices. Later steps find their device by
                // Title; if a title is absent, FirstOrDefault yields null and that step's catch
                // logs the resulting exception.
                if (NotifyGroup != null && NotifyGroup.listDevices != null && NotifyGroup.listDevices.Count>=4)
                {
                    // A new list is made for every log call, so each WriteReadmeLog call receives
                    // only the lines added just before it.
                    arrLog = new ArrayList();
                    arrLog.Add(NotifyGroup.Name + "=>Start ON");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);

                    // The handshake starts on a background worker, so DeviceAction returns at once
                    // and the outcome arrives later through DeviceActionComplete.
                    using (BackgroundWorker bgWorker = new BackgroundWorker())
                    {
                        bgWorker.DoWork += delegate(object send, DoWorkEventArgs args) { StartONAction(); };
                        bgWorker.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            bgWorker.Dispose();
                        };

                        bgWorker.RunWorkerAsync();
                    }
                }
                else
                {
                    // If the group is missing or too small, failure is reported at once and
                    // nothing is sent to the PLC.
                    DeviceActionEventArg("1");
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are only logged; no result is raised for them.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
            
        }
        /// <summary>
        /// 工站初始化（时间超时后 或 正常时 需要初始化所有）
        /// </summary>
        public void InitLoad()
        {
            // Setting every flag to true ends any step still in progress. The roughly 3-second
            // waits see their flag set and do not retry, and the Receive and Complete polling
            // loops break on their next pass.
            isComplete = true;
            isReceive = true;
            isRequestOFF = true;
            isRequestON = true;
            isStartOFF = true;
            isStartON = true;
        }

        #region START
        #region START_ON
        /// <summary>
        /// Inicio de notificacion START ON
        /// </summary>
        private void StartONAction()
        {
            try
            {
                // The flag is cleared before the write because the completion handler acts only
                // while it is false. That way this write's acknowledgement advances the handshake
                // and any repeated acknowledgement is ignored.
                isStartON = false;
                SystemClass.Device StartDevice = NotifyGroup.listDevices.Where(t => t.Title == "Start").FirstOrDefault();
                ((FatekProtocolYH)FpStartON).WriteSeriesData(IP, int.Parse(Port), StationNo, CommandCode.Write, StartDevice.IO_Address, new string[] { "1" });//Inicio ON

                // Waits up to about 3 seconds in 100 ms steps: i runs from 0 to 29, giving 30
                // sleeps, and the loop stops early once the write callback sets isStartON.
                Task mTask = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isStartON) { break; }
                        System.Threading.Thread.Sleep(100);
                    }
                });
                mTask.Start();
                // Blocks this worker thread until the wait task ends, so the flag check below sees
                // the final state.
                mTask.Wait();

                // If the write is not confirmed in time, a new background worker runs
                // StartONAction again, which clears the flag and writes 1 again. This repeats
                // until an acknowledgement arrives or InitLoad sets the flag.
                if (!isStartON)
                {
                    using (BackgroundWorker bgWorker = new BackgroundWorker())
                    {
                        bgWorker.DoWork += delegate(object send, DoWorkEventArgs args) { StartONAction(); };
                        bgWorker.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            bgWorker.Dispose();
                        };

                        bgWorker.RunWorkerAsync();
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Runs when the Start ON write is acknowledged. The flag check lets only the first
        /// acknowledgement of an attempt move on to Request ON. RequestONAction is called directly,
        /// so the next step runs on this callback's thread.
        /// </summary>
        private void FpStartON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            if (!isStartON)
            {
                isStartON = true;
                arrLog = new ArrayList();
                arrLog.Add(NotifyGroup.Name + "=>Start ON Complete");
                arrLog.Add("Request ON");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                RequestONAction();
            }
        }

        #endregion

        #region START_OFF
        /// <summary>
        /// Inicio de notificacion START OFF
        /// </summary>
        private void StartOFFAction()
        {
            try
            {
                // Follows the same write-and-wait pattern as StartONAction but writes 0 to the
                // Start device. This is the last write of the handshake and starts only after
                // Complete has read 0.
                isStartOFF = false;
                SystemClass.Device StartDevice = NotifyGroup.listDevices.Where(t => t.Title == "Start").FirstOrDefault();
                ((FatekProtocolYH)FpStartOFF).WriteSeriesData(IP, int.Parse(Port), StationNo, CommandCode.Write, StartDevice.IO_Address, new string[] { "0" });//Inicio OFF

                Task mTask = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isStartOFF) { break; }
                        System.Threading.Thread.Sleep(100);
                    }
                });
                mTask.Start();
                mTask.Wait();

                // Retried in the same way as Start ON when the write is not confirmed within about
                // 3 seconds.
                if (!isStartOFF)
                {
                    using (BackgroundWorker bgWorker = new BackgroundWorker())
                    {
                        bgWorker.DoWork += delegate(object send, DoWorkEventArgs args) { StartOFFAction(); };
                        bgWorker.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            bgWorker.Dispose();
                        };

                        bgWorker.RunWorkerAsync();
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        private void FpStartOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The final acknowledgement logs and reports success with "0". Unlike the other
                // handlers, it starts no further step.
                if (!isStartOFF)
                {
                    isStartOFF = true;
                    arrLog = new ArrayList();
                    arrLog.Add(NotifyGroup.Name + "=>Start OFF Compete");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                    //Return ok
                    DeviceActionEventArg("0");
                }
            }
            catch (Exception ex)
            {
                // An exception thrown while logging, or by a DeviceActionComplete handler, is
                // caught here and logged, and no error result is raised.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        #endregion
        #endregion
        #region Request
        #region REQUEST_ON
        /// <summary>
        /// Inicio de notificacion REQUEST ON
        /// </summary>
        private void RequestONAction()
        {
            try
            {
                // Writes 1 to the device titled "Request" once Start is confirmed on. It waits and
                // retries exactly as StartONAction does.
                isRequestON = false;
                SystemClass.Device RequestDevice = NotifyGroup.listDevices.Where(t => t.Title == "Request").FirstOrDefault();
                ((FatekProtocolYH)FpRequestON).WriteSeriesData(IP, int.Parse(Port), StationNo, CommandCode.Write, RequestDevice.IO_Address, new string[] { "1" });//Request ON

                Task mTask = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isRequestON) { break; }
                        System.Threading.Thread.Sleep(100);
                    }
                });
                mTask.Start();
                mTask.Wait();

                if (!isRequestON)
                {
                    using (BackgroundWorker bgWorker = new BackgroundWorker())
                    {
                        bgWorker.DoWork += delegate(object send, DoWorkEventArgs args) { RequestONAction(); };
                        bgWorker.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            bgWorker.Dispose();
                        };

                        bgWorker.RunWorkerAsync();
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// On the Request ON acknowledgement the handshake moves to GetReceiveON, which polls until
        /// the PLC reports Receive = 1. This callback does not return until that polling ends,
        /// because GetReceiveON waits on its task.
        /// </summary>
        private void FpRequestON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (!isRequestON)
                {
                    isRequestON = true;
                    arrLog = new ArrayList();
                    arrLog.Add(NotifyGroup.Name + "=>Request ON Complete");
                    arrLog.Add(NotifyGroup.Name + "=>GetReceiveON");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);

                    GetReceiveON();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        #endregion
        #region REQUEST_OFF
        /// <summary>
        /// Inicio de notificacion REQUEST OFF
        /// </summary>
        private void RequestOFFAction()
        {
            try
            {
                // Writes 0 to the device titled "Request" once Receive has read 1. It waits and
                // retries as StartONAction does.
                isRequestOFF = false;
                SystemClass.Device RequestDevice = NotifyGroup.listDevices.Where(t => t.Title == "Request").FirstOrDefault();
                ((FatekProtocolYH)FpRequestOFF).WriteSeriesData(IP, int.Parse(Port), StationNo, CommandCode.Write, RequestDevice.IO_Address, new string[] { "0" });//Request OFF

                Task mTask = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isRequestOFF) { break; }
                        System.Threading.Thread.Sleep(100);
                    }
                });
                mTask.Start();
                mTask.Wait();

                if (!isRequestOFF)
                {
                    using (BackgroundWorker bgWorker = new BackgroundWorker())
                    {
                        bgWorker.DoWork += delegate(object send, DoWorkEventArgs args) { RequestOFFAction(); };
                        bgWorker.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            bgWorker.Dispose();
                        };

                        bgWorker.RunWorkerAsync();
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        private void FpRequestOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (!isRequestOFF)
                {
                    isRequestOFF = true;
                    arrLog = new ArrayList();
                    arrLog.Add(NotifyGroup.Name + "=>Request OFF Complete");
                    arrLog.Add(NotifyGroup.Name + "=>GetCompleteOFF");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                    // After Request OFF is acknowledged, polling moves to the Complete input,
                    // which must read 0 before Start is cleared.
                    GetCompleteOFF();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        #endregion
        #endregion

        #region Receive
        /// <summary>
        /// Recibe la peticion del PLC
        /// </summary>
        private void GetReceiveON()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(NotifyGroup.Name + "=>GetReceiveON Start");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                Task mTask = new Task(() =>
                {
                    // The flag is cleared inside the task before the first read. The loop keeps
                    // issuing reads until FpReceive_ReadSeriesDataComplete sees 1 or InitLoad sets
                    // the flag; unlike the write steps, this wait has no time limit.
                    isReceive = false;
                    SystemClass.Device ReceiveDevice = NotifyGroup.listDevices.Where(t => t.Title == "Receive").FirstOrDefault();
                    while (true)
                    {
                        if (isReceive) { break; }

                        ((FatekProtocolYH)FpReceive).ReadSeriesData(IP, int.Parse(Port), StationNo, CommandCode.Read, ReceiveDevice.IO_Address, 1);

                        // Pauses 200 ms between reads. Each read's result arrives through the
                        // callback, so the loop itself only sends requests and checks the flag.
                        System.Threading.Thread.Sleep(200);
                    }
                });
                mTask.Start();
                // Blocks the calling thread, which is the Request ON write callback, until polling
                // ends.
                mTask.Wait();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        private void FpReceive_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Only the first returned value is checked, since a single point is read. For example,
            // a reply whose first value is "1" while isReceive is false sets the flag, which ends
            // the polling loop, and starts Request OFF. A reply of "0", or an empty reply, is
            // ignored and polling continues.
            if (pointValue.Count>0)
            {
                if (pointValue[pointValue.Keys.First()] == "1")
                {
                    if (!isReceive)
                    {
                        isReceive = true;
                        arrLog = new ArrayList();
                        arrLog.Add(NotifyGroup.Name + "=>GetReceiveON Complete");
                        arrLog.Add(NotifyGroup.Name + "=>Request OFF");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);

                        RequestOFFAction();
                    }
                }
            }
        }
        #endregion

        #region Complete
        /// <summary>
        /// Recibe la respuesta del PLC
        /// </summary>
        private void GetCompleteOFF()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(NotifyGroup.Name + "=>GetCompleteOFF Start");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);
                Task mTask = new Task(() =>
                {
                    // Uses the same unlimited polling pattern as GetReceiveON, on the device
                    // titled "Complete", until a read returns 0.
                    isComplete = false;
                    SystemClass.Device CompleteDevice = NotifyGroup.listDevices.Where(t => t.Title == "Complete").FirstOrDefault();
                    while (true)
                    {
                        if (isComplete) { break; }

                        ((FatekProtocolYH)FpComplete).ReadSeriesData(IP, int.Parse(Port), StationNo, CommandCode.Read, CompleteDevice.IO_Address, 1);

                        System.Threading.Thread.Sleep(200);
                    }
                });
                mTask.Start();
                mTask.Wait();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        private void FpComplete_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            if (pointValue.Count>0)
            {
                // A Complete reading of "0" ends the poll and starts Start OFF. Any other value,
                // such as "1", is ignored and the loop keeps reading every 200 ms.
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    if (!isComplete)
                    {
                        isComplete = true;
                        arrLog = new ArrayList();
                        arrLog.Add(NotifyGroup.Name + "=>GetCompleteOFF Complete");
                        arrLog.Add(NotifyGroup.Name + "=>Start OFF");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC);

                        StartOFFAction();
                    }
                }
            }
        }
        #endregion
    }
}
