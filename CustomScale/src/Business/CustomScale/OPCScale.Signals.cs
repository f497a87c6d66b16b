/*
 * Connects a scale's OPC groups to the rest of the class and turns OPC callbacks into delegate
 * calls, busy marks and retries. Each InitLoad method creates its group or groups inside a
 * BackgroundWorker and binds either a data-change handler or an AsyncWriteComplete handler.
 * Data-change handlers keep items whose ResultID is true and whose Quality is "good", then pass
 * them on through PLCStateChange, ScaleRealValue or OPCStateChange. Connection health comes from
 * two paths: the PLCState group reports it directly, while SystemState updates restart a Dountdown
 * whose elapse sets IMonitorDeviceSystemState to false, and the monitor's DeviceActionComplete
 * then reports the state and refreshes the other groups on reconnection. Writes are gated by the
 * marks isNextMeasuringFlag and isManualMeasuringSignal and pass the group's TransactionID plus an
 * enum value as the request handle, so completion handlers can log, raise completion delegates or
 * retry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

using Common;
using PLCLog = Common.Log;
using LogType = Common.Log.LogType;


using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.NetWork;
using DeviceServiceEx.NetWork.ReceiveEvent;
using DeviceServiceEx.OPCDevice;

using CustomScale.Business.Common.SystemManage.SystemEnum;


namespace CustomScale.Business.CustomScale
{
    public partial class OPCScale
    {
        #region 设备初始化验证是否Complete、操作成功、失败事件
        /// <summary>
        /// Completion callback for writes to the PC alarm group. It sets isPCAlarm back to true
        /// first, then treats the write as successful only when ItemValues is non-null and no item
        /// has ResultID false, so an empty array counts as success. The request handle tells which
        /// value was written: a handle equal to the group's TransactionID is handled as the True
        /// write, any other handle as the False write. On failure it calls PCAlarmWrite again with
        /// that same value, so each failed completion starts another attempt.
        /// </summary>
        private void IOPCGroupPCAlarm_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                this.isPCAlarm = true;
                int TransactionID;
                // TryParse leaves TransactionID at 0 when the handle is not an integer, which
                // sends the result to the False branches unless the group's TransactionID is
                // itself 0.
                int.TryParse(requestHandle.ToString(), out TransactionID);

                if (ItemValues != null && ItemValues.Where((item) => { return !item.ResultID; }).Count() == 0)
                {
                    if (TransactionID == this.IOPCGroupPCAlarm.DeviceGroup.TransactionID)
                    {
                        this.arrLog = new ArrayList();
                        this.arrLog.Add("PC Alarm True 成功");
                        PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);
                    }
                    else
                    {
                        this.arrLog = new ArrayList();
                        this.arrLog.Add("PC Alarm False 成功");
                        PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);
                    }
                }
                else
                {
                    if (TransactionID == this.IOPCGroupPCAlarm.DeviceGroup.TransactionID)
                    {
                        this.arrLog = new ArrayList();
                        this.arrLog.Add("PC Alarm True 失败");
                        PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);
                        this.PCAlarmWrite(true);
                    }
                    else
                    {
                        this.arrLog = new ArrayList();
                        this.arrLog.Add("PC Alarm False 失败");
                        PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);
                        this.PCAlarmWrite(false);
                    }
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        #endregion

        #region 加载、监视OPC设备功能
        /// <summary>
        /// 加载OPC连接状态地址
        /// </summary>
        private void InitLoadPLCConnectionState()
        {
            try
            {
                // The group setup runs in DoWork on a thread-pool thread, so this method returns
                // before any field below is assigned; leaving the using block right after
                // RunWorkerAsync disposes the worker component but does not stop the queued work.
                // Code that reads these fields has to allow for them still being null.
                using (System.ComponentModel.BackgroundWorker bkWorker = new System.ComponentModel.BackgroundWorker())
                {
                    bkWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            //添加PLC状态组
                            this.IOPCGroupPLCConnectionState = this.IOPCServer.CreateGroup(this.IDeviceChannel, "PLCState", this.PLCStateDataChangeHandler);
                            // Looks up the channel item named SystemState; FirstOrDefault yields
                            // null when the channel has none, and that value is what CreateGroup
                            // receives below.
                            this.OPCSystemGroup = this.IDeviceChannel.ListItems.Where((n) => { return n.Name == "SystemState"; }).FirstOrDefault();
                            //添加系统时间戳事件
                            this.DountdownSystemState = new Dountdown(3);
                            this.DountdownSystemState.TimeElapsedComplete += DountdownSystemState_TimeElapsedComplete;
                            this.DountdownSystemState.Start();

                            // The monitor holds the connection flag as its DeviceValue; its
                            // DeviceActionComplete event is where the state is logged and passed
                            // on to subscribers.
                            this.IMonitorDeviceSystemState = this.IOPCServer.CreateMonitor("SystemState");
                            this.IMonitorDeviceSystemState.DeviceActionComplete += IMonitorDeviceSystemState_DeviceActionComplete;
                            // This overload takes the item found above instead of the channel and
                            // a group name, and routes its updates to SystemDataChangeHandler.
                            this.IOPCGroupSystemState = this.IOPCServer.CreateGroup(this.OPCSystemGroup, this.SystemDataChangeHandler);
                        }
                        catch (Exception ex)
                        {

                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    });

                    bkWorker.RunWorkerCompleted += delegate(object send, System.ComponentModel.RunWorkerCompletedEventArgs args)
                    {
                        try
                        {
                        }
                        catch (Exception ex)
                        {
                        }
                    };
                    bkWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// 加载系统时间事件
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        public void SystemDataChangeHandler(Object subscriptionHandle, Object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    foreach (Item item in values)
                    {
                        // Only ClientHandle 1 is handled and the item's value is not read, so any
                        // update with ResultID true and good quality counts as a heartbeat.
                        switch (item.ClientHandle)
                        {
                            case 1:
                                // Quality is compared after lowering it, so "Good" and "GOOD" also
                                // pass; an item with a failed ResultID or other quality does not
                                // set DeviceValue and does not call Start on the countdown.
                                if (item.ResultID && item.Quality.ToLower() == "good")
                                {
                                    // Setting DeviceValue true and calling Start on the countdown
                                    // together is what keeps the connection reported as up between
                                    // heartbeats.
                                    this.IMonitorDeviceSystemState.DeviceValue = true;
                                    this.DountdownSystemState.Start();
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// 加载OPC连接状态地址事件
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        public void PLCStateDataChangeHandler(Object subscriptionHandle, Object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    foreach (Item item in values)
                    {
                        // Two handles report the connection with opposite sense: handle 1 passes
                        // BooleanValue as it is, handle 2 passes its inverse. For example, handle
                        // 2 reading false reports connected (true) and reading true reports
                        // disconnected. Other handles, and items with a failed ResultID or
                        // non-good quality, are ignored.
                        switch (item.ClientHandle)
                        {
                            case 1:
                                if (item.ResultID && item.Quality.ToLower() == "good")
                                {
                                    isPLCStateChange(item.BooleanValue);
                                }
                                break;
                            case 2:
                                if (item.ResultID && item.Quality.ToLower() == "good")
                                    isPLCStateChange(!item.BooleanValue);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// Handler for the SystemState countdown's TimeElapsedComplete event. It sets the monitor's
        /// DeviceValue to false, writes the disconnect to the Connection log and calls Start again,
        /// so the countdown keeps running while no heartbeat comes; the next good SystemState
        /// update sets DeviceValue back to true.
        /// </summary>
        private void DountdownSystemState_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                this.IMonitorDeviceSystemState.DeviceValue = false;
                this.arrLog = new ArrayList();
                this.arrLog.Add("OPC连接断线");
                PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG, "Connection");
                this.DountdownSystemState.Start();
            }
            catch (Exception ex)
            {

                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// Handler for the monitor's DeviceActionComplete event. It decides between the connected
        /// and disconnected paths by reading the monitor's current DeviceValue, not the event
        /// argument, and passes the result on through isPLCStateChange.
        /// </summary>
        private void IMonitorDeviceSystemState_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                if (this.IMonitorDeviceSystemState.DeviceValue)
                {
                    //Log
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("OPC 连接状态改变:True");
                    PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG, "Connection");
                    //
                    isPLCStateChange(true);
                    // On the connected path each handshake, alarm, control point and measuring
                    // group is refreshed only if it exists; the null checks are needed because
                    // these fields are assigned by background initialization and may still be
                    // null.
                    if (this.IPCRequestHandshakeSystemReset != null)
                    {
                        this.IPCRequestHandshakeSystemReset.Refresh();
                    }
                    if (this.IPCRequestHandshakeSystemRun != null)
                    {
                        this.IPCRequestHandshakeSystemRun.Refresh();
                    }
                    if (this.IPLCRepuestHandshakeDataUpload != null)
                    {
                        this.IPLCRepuestHandshakeDataUpload.Refresh();
                    }
                    if (this.IPLCRepuestHandshakeEmptyBucketCheckScale != null)
                    {
                        this.IPLCRepuestHandshakeEmptyBucketCheckScale.Refresh();
                    }
                    if (this.IPLCRepuestHandshakeFormula != null)
                    {
                        this.IPLCRepuestHandshakeFormula.Refresh();
                    }
                    if (this.IOPCGroupAlarm != null)
                    {
                        this.IOPCGroupAlarm.Refresh();
                    }
                    if (this.IOPCGroupControlPoint != null)
                    {
                        this.IOPCGroupControlPoint.Refresh();
                    }
                    if (this.IOPCGroupMeasuringFlag != null)
                    {
                        this.IOPCGroupMeasuringFlag.Refresh();
                    }
                }
                else
                {
                    //Log
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("OPC 连接状态改变:False");
                    PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG, "Connection");
                    //
                    isPLCStateChange(false);
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// ping ip或主机名
        /// </summary>
        /// <param name="strIpOrDName">ip或主机名</param>
        private void PingIpOrDomainName(string strIpOrDName)
        {
            try
            {
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// Single place that raises PLCStateChange, used by the PLCState group handler and by the
        /// monitor handler. The null check skips the call when nobody subscribed, and the catch
        /// keeps a subscriber's exception from propagating back into the OPC or countdown callback
        /// that called this.
        /// </summary>
        private void isPLCStateChange(bool isConnection)
        {
            try
            {
                if (this.PLCStateChange != null)
                {
                    //执行委托，对UI界面数据显示进行更新
                    this.PLCStateChange(isConnection);
                }

            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        #endregion

        #region 加载、监视OPC设备功能
        /// <summary>
        /// 加载OPC秤实时值地址
        /// </summary>
        private void InitLoadOPCScaleRealValue()
        {
            try
            {
                // Same pattern as the connection-state loader: the group is created on a worker
                // thread, so IOPCGroupScaleRealValue stays null until DoWork has run.
                using (System.ComponentModel.BackgroundWorker bkWorker = new System.ComponentModel.BackgroundWorker())
                {
                    bkWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            this.IOPCGroupScaleRealValue = IOPCServer.CreateGroup(this.IDeviceChannel, "ScaleRealValue", this.ScaleRealValueDataChangeHandler);
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    });

                    bkWorker.RunWorkerCompleted += delegate(object send, System.ComponentModel.RunWorkerCompletedEventArgs args)
                    {
                        try
                        {
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    };
                    bkWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// Turns each good item into a scaled real value keyed by ClientHandle and passes the whole
        /// map to ScaleRealValue in one call. Items with a failed ResultID or non-good quality are
        /// left out, so the map can be partial or even empty and is still passed on.
        /// </summary>
        public void ScaleRealValueDataChangeHandler(Object subscriptionHandle, Object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    Dictionary<int, double> iDevices = new Dictionary<int, double>();
                    foreach (Item item in values)
                    {
                        if (item.ResultID && item.Quality.ToLower() == "good")
                        {
                            // DecimalValue is shifted by DecimalDigit decimal places: DecimalValue
                            // 12345 with DecimalDigit 2 gives 12345 / 10^2 = 123.45, and
                            // DecimalDigit 0 leaves it unchanged. Add throws on a repeated
                            // ClientHandle within one batch, which lands in the catch and skips
                            // raising ScaleRealValue for that batch.
                            iDevices.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                        }
                    }
                    if (this.ScaleRealValue != null)
                    {
                        //执行委托，对UI界面数据显示进行更新
                        this.ScaleRealValue(iDevices);
                    }
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// 加载OPC计量状态地址
        /// </summary>
        private void InitLoadOPCMeasuringFlag()
        {
            try
            {
                // Created off the calling thread like the other groups; once set,
                // IOPCGroupMeasuringFlag is also refreshed on reconnection by
                // IMonitorDeviceSystemState_DeviceActionComplete.
                using (System.ComponentModel.BackgroundWorker bkWorker = new System.ComponentModel.BackgroundWorker())
                {
                    bkWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            this.IOPCGroupMeasuringFlag = IOPCServer.CreateGroup(this.IDeviceChannel, "MeasuringSignals", this.MeasuringSignalsDataChangeHandler);

                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    });

                    bkWorker.RunWorkerCompleted += delegate(object send, System.ComponentModel.RunWorkerCompletedEventArgs args)
                    {
                        try
                        {
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    };
                    bkWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// Collects the good boolean items of the MeasuringSignals group by ClientHandle and raises
        /// OPCStateChange tagged "Measurement". The map holds only items with ResultID true and
        /// good quality, so subscribers cannot count on every handle being present; a duplicate
        /// ClientHandle makes Add throw and the batch is only logged.
        /// </summary>
        public void MeasuringSignalsDataChangeHandler(Object subscriptionHandle, Object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    Dictionary<int, bool> iDevices = new Dictionary<int, bool>();
                    foreach (Item item in values)
                    {
                        if (item.ResultID && item.Quality.ToLower() == "good")
                        {
                            iDevices.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }
                    //执行委托，对UI界面数据显示进行更新
                    if (this.OPCStateChange != null)
                    {
                        this.OPCStateChange("Measurement", iDevices);
                    }
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// 加载OPC报警地址
        /// </summary>
        private void InitLoadOPCAlarm()
        {
            try
            {
                using (System.ComponentModel.BackgroundWorker bkWorker = new System.ComponentModel.BackgroundWorker())
                {
                    bkWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            this.IOPCGroupAlarm = IOPCServer.CreateGroup(this.IDeviceChannel, "Alarm", this.AlarmDataChangeHandler);
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    });

                    bkWorker.RunWorkerCompleted += delegate(object send, System.ComponentModel.RunWorkerCompletedEventArgs args)
                    {
                        try
                        {
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    };
                    bkWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// Same filtering as MeasuringSignalsDataChangeHandler, but the map is raised tagged
        /// "Alarm", so a single OPCStateChange subscriber can tell the groups apart by the first
        /// argument.
        /// </summary>
        public void AlarmDataChangeHandler(Object subscriptionHandle, Object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    Dictionary<int, bool> iDevices = new Dictionary<int, bool>();
                    foreach (Item item in values)
                    {
                        if (item.ResultID && item.Quality.ToLower() == "good")
                        {
                            iDevices.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }
                    //执行委托，对UI界面数据显示进行更新
                    if (this.OPCStateChange != null)
                    {
                        this.OPCStateChange("Alarm", iDevices);
                    }
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// 加载控制点地址
        /// </summary>
        private void InitLoadOPCControlPoint()
        {
            try
            {
                using (System.ComponentModel.BackgroundWorker bkWorker = new System.ComponentModel.BackgroundWorker())
                {
                    bkWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            // The group is named RealTime and stored in IOPCGroupControlPoint,
                            // while its handler reports under the tag "Handshake"; all three names
                            // refer to this one group.
                            this.IOPCGroupControlPoint = IOPCServer.CreateGroup(this.IDeviceChannel, "RealTime", this.RealTimeDataChangeHandler);
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    });

                    bkWorker.RunWorkerCompleted += delegate(object send, System.ComponentModel.RunWorkerCompletedEventArgs args)
                    {
                        try
                        {
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    };
                    bkWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// Third boolean handler with the same filter; when every item in a batch is bad or failed,
        /// an empty map is still raised to OPCStateChange.
        /// </summary>
        public void RealTimeDataChangeHandler(Object subscriptionHandle, Object requestHandle, Item[] values)
        {
            try
            {
                if (values != null)
                {
                    Dictionary<int, bool> iDevices = new Dictionary<int, bool>();
                    foreach (Item item in values)
                    {
                        if (item.ResultID && item.Quality.ToLower() == "good")
                        {
                            iDevices.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }
                    //执行委托，对UI界面数据显示进行更新
                    if (this.OPCStateChange != null)
                    {
                        this.OPCStateChange("Handshake", iDevices);
                    }
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        #endregion

        #region 写下一次计量旗标
        /// <summary>
        /// 加载下一次计量旗标地址
        /// </summary>
        private void InitLoadOPCNextMeasuringFlag()
        {
            try
            {
                using (System.ComponentModel.BackgroundWorker bkWorker = new System.ComponentModel.BackgroundWorker())
                {
                    bkWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            // No data-change handler is passed: this group is used for writes, and
                            // their results arrive through AsyncWriteComplete.
                            this.IOPCGroupNextMeasuringFlag = this.IOPCServer.CreateGroup(this.IDeviceChannel, "SystemFlag123", null);
                            this.IOPCGroupNextMeasuringFlag.AsyncWriteComplete += IOPCGroupNextMeasuringFlag_AsyncWriteComplete;
                            //
                            this.DountdownNextMeasuringFlag = new Dountdown(90);
                            this.DountdownNextMeasuringFlag.TimeElapsedComplete += DountdownNextMeasuringFlag_TimeElapsedComplete;
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    });
                    bkWorker.RunWorkerCompleted += delegate(object send, System.ComponentModel.RunWorkerCompletedEventArgs args)
                    {
                        try
                        {
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    };
                    bkWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// 下一次计量旗标写值
        /// </summary>
        public void NextMeasuringFlagWrite(NextMeasuringEnum MeasuringFlag)
        {
            try
            {
                // isNextMeasuringFlag is the busy mark, false while a write is outstanding. A call
                // made in that state is logged and dropped, not queued. The mark is cleared inside
                // DoWork and set back to true by the completion handler, the timeout handler or
                // either catch block.
                if (!this.isNextMeasuringFlag)
                {
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("写入下一次计量旗标过程中........");
                    PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);
                    return;
                }
                using (System.ComponentModel.BackgroundWorker bkWorker = new System.ComponentModel.BackgroundWorker())
                {
                    bkWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(delegate(object send, System.ComponentModel.DoWorkEventArgs args)
                    {
                        try
                        {
                            this.isNextMeasuringFlag = false;

                            List<IDevicePropertySets> iDevices = new List<IDevicePropertySets>();
                            // NONE writes all three flags; FRG, EWTC and BATC each write only
                            // their own flag.
                            if (MeasuringFlag == NextMeasuringEnum.NONE)
                            {
                                iDevices.Add(this.IOPCGroupNextMeasuringFlag.GetItems("SYS_FLAG_FRG").FirstOrDefault());
                                iDevices.Add(this.IOPCGroupNextMeasuringFlag.GetItems("SYS_FLAG_EWTC").FirstOrDefault());
                                iDevices.Add(this.IOPCGroupNextMeasuringFlag.GetItems("SYS_FLAG_BATC").FirstOrDefault());
                            }
                            else if (MeasuringFlag == NextMeasuringEnum.FRG)
                            {
                                iDevices.Add(this.IOPCGroupNextMeasuringFlag.GetItems("SYS_FLAG_FRG").FirstOrDefault());
                            }
                            else if (MeasuringFlag == NextMeasuringEnum.EWTC)
                            {
                                iDevices.Add(this.IOPCGroupNextMeasuringFlag.GetItems("SYS_FLAG_EWTC").FirstOrDefault());
                            }
                            else if (MeasuringFlag == NextMeasuringEnum.BATC)
                            {
                                iDevices.Add(this.IOPCGroupNextMeasuringFlag.GetItems("SYS_FLAG_BATC").FirstOrDefault());
                            }
                            // Every write in the batch gets the same request handle, the group's
                            // TransactionID plus (int)MeasuringFlag. For example, with
                            // TransactionID 100 and a flag whose value is 2 the handle is 102, and
                            // the completion handler subtracts 100 to get 2 back.
                            for (int int_i = 0; int_i < iDevices.Count; int_i++)
                            {
                                if (int_i == iDevices.Count - 1)
                                {
                                    // The countdown is started once, before the last write,
                                    // carrying (int)MeasuringFlag so the timeout handler can
                                    // repeat the same request; starting it before the write means
                                    // a quick completion's Stop cannot be followed by a later
                                    // Start.
                                    this.DountdownNextMeasuringFlag.Start((int)MeasuringFlag);
                                    // The dynamic cast makes the AsyncWrite overload be chosen at
                                    // run time from the item's actual type, since the list is
                                    // typed as IDevicePropertySets. Both write calls in this
                                    // method send true.
                                    this.IOPCGroupNextMeasuringFlag.AsyncWrite((dynamic)iDevices[int_i], true, this.IOPCServer.ListGroups[IOPCGroupNextMeasuringFlag.DeviceGroup.Name].TransactionID + (int)MeasuringFlag);
                                }
                                else
                                {
                                    this.IOPCGroupNextMeasuringFlag.AsyncWrite((dynamic)iDevices[int_i], true, this.IOPCServer.ListGroups[IOPCGroupNextMeasuringFlag.DeviceGroup.Name].TransactionID + (int)MeasuringFlag);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Resetting the mark on failure lets the next call through instead of
                            // leaving flag writes blocked.
                            this.isNextMeasuringFlag = true;
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    });
                    bkWorker.RunWorkerCompleted += delegate(object send, System.ComponentModel.RunWorkerCompletedEventArgs args)
                    {
                        try
                        {
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    };
                    bkWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                this.isNextMeasuringFlag = true;
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// 异步写操作结果
        /// </summary>
        /// <param name="ItemValues">写操作结果</param>
        /// <param name="requestHandle">写操作传递对象</param>
        private void IOPCGroupNextMeasuringFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stopping the countdown first keeps the timeout handler from repeating a write
                // that has already completed, and the busy mark is reset before any retry below so
                // that NextMeasuringFlagWrite accepts it.
                this.DountdownNextMeasuringFlag.Stop();
                this.isNextMeasuringFlag = true;
                int TransactionID;
                int.TryParse(requestHandle.ToString(), out TransactionID);

                // Success needs a non-null result with no item whose ResultID is false; an empty
                // array passes this test and raises NextMeasuringFlagComplete.
                if (ItemValues != null && ItemValues.Where((item) => { return !item.ResultID; }).Count() == 0)
                {
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("下一次计量旗标写入成功");
                    PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);

                    if (this.NextMeasuringFlagComplete != null)
                    {
                        this.NextMeasuringFlagComplete();
                    }
                }
                else
                {
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("下一次计量旗标写入失败");
                    PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);

                    // Recovers the flag from the request handle, for example handle 102 minus
                    // group TransactionID 100 gives 2, and writes it again; each failed completion
                    // leads to another write.
                    this.NextMeasuringFlagWrite((NextMeasuringEnum)(TransactionID - this.IOPCGroupNextMeasuringFlag.DeviceGroup.TransactionID));
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// 下一次计量旗标反馈超时，重新调用方法"NextMeasuringFlagWrite"
        /// </summary>
        private void DountdownNextMeasuringFlag_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Expects exactly one argument, the (int)MeasuringFlag value given to Start in
                // NextMeasuringFlagWrite; with any other count nothing happens, and a non-numeric
                // argument makes int.Parse throw into the catch.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 1)
                {
                    int MeasuringFlag = int.Parse(ActionEventArgs[0].ToString());
                    // The mark has to be reset here because no completion arrived to reset it;
                    // without this the retry below would be logged as still in progress and
                    // dropped.
                    this.isNextMeasuringFlag = true;

                    this.arrLog = new ArrayList();
                    this.arrLog.Add("下一次计量旗标写入失败,超时");
                    PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);

                    this.NextMeasuringFlagWrite((NextMeasuringEnum)MeasuringFlag);
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        #endregion

        #region 写手动信号
        // Value sent by the most recent manual signal write.
        private bool manualMeasuringSignalValue;
        /// <summary>
        /// 加载写手动信号
        /// </summary>
        private void InitLoadManualMeasuringSignal()
        {
            try
            {
                using (System.ComponentModel.BackgroundWorker bkWorker = new System.ComponentModel.BackgroundWorker())
                {
                    bkWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            // Used for writes like the next-measuring flag group: no data-change
                            // handler is passed, and results come back through AsyncWriteComplete.
                            this.IOPCGroupManualMeasuringSignal = this.IOPCServer.CreateGroup(this.IDeviceChannel, "ManualMeasuringSignal", null);
                            this.IOPCGroupManualMeasuringSignal.AsyncWriteComplete += IOPCGroupManualMeasuringSignal_AsyncWriteComplete;
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    });
                    bkWorker.RunWorkerCompleted += delegate(object send, System.ComponentModel.RunWorkerCompletedEventArgs args)
                    {
                        try
                        {
                        }
                        catch (Exception ex)
                        {
                            PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    };
                    bkWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// 写手动信号
        /// </summary>
        /// <param name="value">写入值</param>
        public void ManualMeasuringSignalWrite(bool value, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                // Same busy-mark check as NextMeasuringFlagWrite: while isManualMeasuringSignal is
                // false the call is logged and dropped. The completion handler and both catch
                // blocks set it back to true.
                if (!this.isManualMeasuringSignal)
                {
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("获写入手动信号过程中........");
                    PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);
                    return;
                }
                // Task.Start queues the write on the current task scheduler, so this method
                // returns before the item has been written.
                System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
                {
                    try
                    {
                        //PC 给PLC发指令（“配方下发成功”）
                        var item = this.IOPCGroupManualMeasuringSignal.GetItems("DATA_READY_FLAG").FirstOrDefault();
                        // The value is set on the item and also passed to AsyncWrite; recording it
                        // in manualMeasuringSignalValue before the write is what lets the
                        // completion handler choose its True or False branch.
                        item.DeviceValue = value;
                        this.manualMeasuringSignalValue = value;
                        // The request handle is the group's TransactionID plus
                        // (int)ManualMeasuringSignal, the same scheme as the next-measuring flag
                        // write; with TransactionID 100 and a signal value of 1 it is 101.
                        this.IOPCGroupManualMeasuringSignal.AsyncWrite((dynamic)item, value, this.IOPCServer.ListGroups[this.IOPCGroupManualMeasuringSignal.DeviceGroup.Name].TransactionID + (int)ManualMeasuringSignal);
                    }
                    catch (Exception ex)
                    {
                        this.isManualMeasuringSignal = true;
                        PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                this.isManualMeasuringSignal = true;
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        /// <summary>
        /// The mark is reset first so the retry calls below can run. The True/False branch follows
        /// the value sent by the most recent write. The retried signal kind is taken from
        /// the first returned item's ClientHandle.
        /// </summary>
        private void IOPCGroupManualMeasuringSignal_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                this.isManualMeasuringSignal = true;
                int TransactionID;
                int.TryParse(requestHandle.ToString(), out TransactionID);

                // Success means a non-null result with no failed ResultID. The written value and
                // signal kind then go to WriteManualMeasurarySignal; an empty array passes this
                // test but raises nothing because of the count checks.
                if (ItemValues != null && ItemValues.Where((item) => { return !item.ResultID; }).Count() == 0)
                {
                    if (this.manualMeasuringSignalValue)
                    {
                        this.arrLog = new ArrayList();
                        this.arrLog.Add("PC 写入手动配方写入成功信号 True 成功，开始3倒计时");
                        PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);
                        if (ItemValues != null && ItemValues.Count() > 0)
                        {
                            if (this.WriteManualMeasurarySignal != null)
                            {
                                this.WriteManualMeasurarySignal(true, (ManualMeasuringSignal)ItemValues[0].ClientHandle);
                            }
                        }
                    }
                    else
                    {
                        this.arrLog = new ArrayList();
                        this.arrLog.Add("PC 写入手动配方写入成功信号 False 成功");
                        PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG);
                        if (ItemValues != null && ItemValues.Count() > 0)
                        {
                            if (this.WriteManualMeasurarySignal != null)
                            {
                                this.WriteManualMeasurarySignal(false, (ManualMeasuringSignal)ItemValues[0].ClientHandle);
                            }
                        }
                    }
                }
                else
                {
                    // On failure the same value is written again for the kind in the first item; a
                    // null or empty result on this path is neither logged nor written again, and
                    // these failure logs go to the log named after the device channel.
                    if (ItemValues != null && ItemValues.Count() > 0)
                    {
                        if (this.manualMeasuringSignalValue)
                        {
                            this.arrLog = new ArrayList();
                            this.arrLog.Add("PC 写入手动配方写入成功信号 True 失败");
                            PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG, this.IDeviceChannel.Name);
                            this.ManualMeasuringSignalWrite(true, (ManualMeasuringSignal)ItemValues[0].ClientHandle);
                        }
                        else
                        {
                            this.arrLog = new ArrayList();
                            this.arrLog.Add("PC 写入手动配方写入成功信号 False 失败");
                            PLCLog.GetIns().WriteReadmeLog(this.arrLog, LogType.DEBUG, this.IDeviceChannel.Name);
                            this.ManualMeasuringSignalWrite(false, (ManualMeasuringSignal)ItemValues[0].ClientHandle);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PLCLog.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }
        #endregion
    }
}
