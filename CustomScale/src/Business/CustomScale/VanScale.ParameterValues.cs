/*
 * Reads and writes the scale's system settings through one device group per setting on a driver
 * server. Each InitLoad method creates its group on a BackgroundWorker and attaches the group's
 * read-complete and write-complete handlers. SaveDoubleParameter turns each double into an integer
 * scaled by 10^DecimalDigit, stores it on the item with the matching ClientHandle, and sends the
 * whole group. GetParameter only asks for a read. The handlers then check every item's ResultID
 * and either raise GetDoubleParameterComplete with the values scaled back to doubles, or raise
 * SaveParameterComplete, or log a failure. Each method catches its exceptions and sends them to
 * the error log, so none reaches the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;

namespace CustomScale.Business.CustomScale
{
    public partial class VanScale
    {
        #region 保存系统设置信息

        /// <summary>
        /// 保存双精度参数
        /// </summary>
        public void SaveDoubleParameter(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            // Any exception below, including a parse overflow, ends in this catch. A failed save
            // therefore appears only in the error log, and no SaveParameterComplete follows this
            // call.
            try
            {
                Dictionary<int, object> dicOutput = new Dictionary<int, object>();

                // handle and item are declared once and reused by every case and every loop pass.
                int handle = 0;
                Item item;
                // Only four setting types are written here. Any other value falls to default and
                // sends nothing, including MachineType, BucketType and EmptyMachine, which
                // GetParameter can still read.
                switch (systemSettingType)
                {
                    #region 保存气锤振动开
                    case SystemEnum.SystemSettingTypeEnum.VibrationOpen:
                        // Each key is a ClientHandle. A key that matches no item in the group is
                        // skipped without error. Key order does not matter, because each key sets
                        // a different item.
                        foreach (int key in dicValue.Keys)
                        {
                            handle = key;
                            // This is a linear search. The break below stops at the first item
                            // with the handle, so if two items share a handle, only the first one
                            // is set.
                            foreach (Item temp in ISubGroupVibrationOpen.DeviceGroup.ListItems)
                            {
                                item = temp;
                                if (handle == item.ClientHandle)
                                {
                                    // Scaling example: 2.37 with DecimalDigit 1 gives 23.7,
                                    // floored to 23, stored as short 23. The extra digit is
                                    // dropped, not rounded, and negatives floor downward (-2.37
                                    // gives -24). A scaled value above 32767 makes short.Parse
                                    // throw OverflowException, as does a NaN or infinite double on
                                    // the decimal cast. Items already updated keep their new
                                    // Value, but the write below is then skipped.
                                    item.Value = short.Parse(Math.Floor((decimal)dicValue[handle] * (decimal)Math.Pow(10, item.DecimalDigit)).ToString());

                                    break;
                                }
                            }
                        }

                        // arrLog is a class field that is replaced with a fresh list before each
                        // log write. The device callbacks use it in the same way.
                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动开时间开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                        // The whole item list of the group is written, not only the items named in
                        // dicValue. Items left out resend whatever Value they last held. The
                        // outcome arrives later in the group's AsyncWriteComplete handler.
                        ISubGroupVibrationOpen.AsyncWrite(ISubGroupVibrationOpen.DeviceGroup.ListItems.ToArray(), ISubGroupVibrationOpen.DeviceGroup.TransactionID);

                        // This entry is logged once AsyncWrite returns, which means the request
                        // was issued. Confirmation from the device is logged by the write-complete
                        // handler.
                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动开时间结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                        break;
                    #endregion
                    #region 保存气锤振动关
                    // Same steps as the VibrationOpen case, applied to the close group. Scaling,
                    // handle matching and overflow behave the same way.
                    case SystemEnum.SystemSettingTypeEnum.VibrationClose:
                        foreach (int key in dicValue.Keys)
                        {
                            handle = key;
                            foreach (Item temp in ISubGroupVibrationClose.DeviceGroup.ListItems)
                            {
                                item = temp;
                                if (handle == item.ClientHandle)
                                {
                                    item.Value = short.Parse(Math.Floor((decimal)dicValue[handle] * (decimal)Math.Pow(10, item.DecimalDigit)).ToString());

                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动关时间开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                        ISubGroupVibrationClose.AsyncWrite(ISubGroupVibrationClose.DeviceGroup.ListItems.ToArray(), ISubGroupVibrationClose.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动关时间结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                        break;
                    #endregion
                    #region 保存计量超时时间
                    // Same steps again, applied to the MeasuringTimeout group. Each item still
                    // becomes a short, so scaled values above 32767 fail.
                    case SystemEnum.SystemSettingTypeEnum.MeasuringTimeout:
                        foreach (int key in dicValue.Keys)
                        {
                            handle = key;
                            foreach (Item temp in ISubGroupMeasuringTimeout.DeviceGroup.ListItems)
                            {
                                item = temp;
                                if (handle == item.ClientHandle)
                                {
                                    item.Value = short.Parse(Math.Floor((decimal)dicValue[handle] * (decimal)Math.Pow(10, item.DecimalDigit)).ToString());

                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入桶计量超时时间开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                        ISubGroupMeasuringTimeout.AsyncWrite(ISubGroupMeasuringTimeout.DeviceGroup.ListItems.ToArray(), ISubGroupMeasuringTimeout.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("写入桶计量超时时间结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                        break;
                    #endregion
                    #region 其他
                    // Unlike the three cases above, items in this group can have two widths, so
                    // the stored type depends on each item.
                    case SystemEnum.SystemSettingTypeEnum.OtherSystemParameter:
                        foreach (int key in dicValue.Keys)
                        {
                            handle = key;

                            foreach (Item temp in ISubGroupOtherSystemParameter.DeviceGroup.ListItems)
                            {
                                item = temp;
                                if (handle == item.ClientHandle)
                                {
                                    // item.Byte selects the stored type: 1 gives a short and 2
                                    // gives an int. For example, 50000 with DecimalDigit 0 fits
                                    // only a Byte 2 item. An item whose Byte is neither value
                                    // keeps its old Value, but AsyncWrite below still sends it.
                                    if (item.Byte == 1)
                                    {
                                        item.Value = short.Parse(Math.Floor((decimal)dicValue[handle] * (decimal)Math.Pow(10, item.DecimalDigit)).ToString());
                                    }
                                    else if (item.Byte == 2)
                                    {
                                        item.Value = int.Parse(Math.Floor((decimal)dicValue[handle] * (decimal)Math.Pow(10, item.DecimalDigit)).ToString());
                                    }

                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入其他参数开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                        ISubGroupOtherSystemParameter.AsyncWrite(ISubGroupOtherSystemParameter.DeviceGroup.ListItems.ToArray(), ISubGroupOtherSystemParameter.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("写入其他参数结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                        break;
                    #endregion
                    // Unhandled setting types write nothing and raise no event.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Nothing is rethrown, and no SaveParameterComplete is raised for this call.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion

        #region 获取系统设置信息
        /// <summary>
        /// 读取系统
        /// </summary>
        public void GetParameter(SystemEnum.SystemSettingTypeEnum systemSettingType)
        {
            // Reads are only requested here. Results come back through the matching
            // AsyncReadComplete handler, which raises GetDoubleParameterComplete on success.
            try
            {
                // Each case only queues a read on one group. Nothing is returned from this method.
                switch (systemSettingType)
                {
                    // The defualt value is accepted but requests nothing, the same as the default
                    // branch.
                    case SystemEnum.SystemSettingTypeEnum.defualt:
                        break;

                    //获取气锤振动开时间
                    case SystemEnum.SystemSettingTypeEnum.VibrationOpen:
                        ISubGroupVibrationOpen.AsyncRead(null, ISubGroupVibrationOpen.DeviceGroup.TransactionID);
                        break;
                    //获取气锤振动关时间
                    case SystemEnum.SystemSettingTypeEnum.VibrationClose:
                        ISubGroupVibrationClose.AsyncRead(null, ISubGroupVibrationClose.DeviceGroup.TransactionID);
                        break;
                    //获取计量超时时间
                    case SystemEnum.SystemSettingTypeEnum.MeasuringTimeout:
                        ISubGroupMeasuringTimeout.AsyncRead(null, ISubGroupMeasuringTimeout.DeviceGroup.TransactionID);
                        break;
                    //获取其他参数
                    case SystemEnum.SystemSettingTypeEnum.OtherSystemParameter:
                        ISubGroupOtherSystemParameter.AsyncRead(null, ISubGroupOtherSystemParameter.DeviceGroup.TransactionID);
                        break;
                    //获取称量类型
                    case SystemEnum.SystemSettingTypeEnum.MachineType:
                        // MachineType, BucketType and EmptyMachine can be read here, but
                        // SaveDoubleParameter has no case that writes them.
                        ISubGroupMachineType.AsyncRead(null, ISubGroupMachineType.DeviceGroup.TransactionID);
                        break;
                    //获取配斗类型
                    case SystemEnum.SystemSettingTypeEnum.BucketType:
                        // BucketType reads from the ISubGroupBlankingWay group, so the setting
                        // name and the group name differ here.
                        ISubGroupBlankingWay.AsyncRead(null, ISubGroupBlankingWay.DeviceGroup.TransactionID);
                        break;
                    //获取空包机信号
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine:
                        ISubGroupEmptyMachine.AsyncRead(null, ISubGroupEmptyMachine.DeviceGroup.TransactionID);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception from AsyncRead, for example from a null group field, is only
                // logged. No completion event follows.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion
        #region 气锤振动开

        /// <summary>
        /// 初始化加载气锤振动开参数
        /// </summary>

        private void InitLoadVibrationOpen()
        {
            // The group is created off the calling thread. This method returns before
            // ISubGroupVibrationOpen is assigned, so reads and saves for this setting only work
            // once the worker has run.
            try
            {
                // Leaving the using block right after RunWorkerAsync disposes the worker but does
                // not wait for DoWork or stop it.
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The group field is assigned on the worker thread. GetParameter and
                            // SaveDoubleParameter reach the group only through this field.
                            ISubGroupVibrationOpen = ISubServer.CreateGroup(IDeviceChannel, "VibrationOpen");

                            // Both handlers are attached right after creation. Results of reads
                            // and writes on this group arrive only through them.
                            ISubGroupVibrationOpen.AsyncWriteComplete += ISubGroupVibrationOpen_AsyncWriteComplete;
                            ISubGroupVibrationOpen.AsyncReadComplete += ISubGroupVibrationOpen_AsyncReadComplete;
                        }
                        catch (Exception ex1)
                        {
                            // DoWork catches its own exceptions because BackgroundWorker would
                            // otherwise put them in RunWorkerCompletedEventArgs.Error. The
                            // completed handler below never reads that property, so they would be
                            // lost.
                            Log.GetIns().WriteErrorLog(ex1, Log.LogType.ERROR);
                        }
                    };

                    // The empty completed handler means nothing runs, and nothing is checked, once
                    // the group has been created.
                    bw.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // This catch covers only setting up the worker and starting it, not the group
                // creation inside DoWork.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// A read counts as successful only if ItemValues is non-null and no item has ResultID
        /// false. An empty array therefore counts as success and raises GetDoubleParameterComplete with an empty
        /// dictionary.
        /// </summary>
        private void ISubGroupVibrationOpen_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动开时间成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    Dictionary<int, double> dicValue = new Dictionary<int, double>();
                    foreach (Item item in ItemValues)
                    {
                        // If two items share a ClientHandle, the first one's value is kept and the
                        // later one is ignored.
                        if (!dicValue.ContainsKey(item.ClientHandle))
                        {
                            // Inverse of the save scaling: a DecimalValue of 23 with DecimalDigit
                            // 1 gives 2.3. A value saved as 2.37 therefore reads back as 2.3.
                            dicValue.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                        }
                    }

                    // GetDoubleParameterComplete is raised on the device callback's thread, not on the UI thread, so
                    // Windows Forms listeners must marshal back themselves.
                    if (GetDoubleParameterComplete != null)
                    {
                        GetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.VibrationOpen, dicValue);
                    }
                }
                //失败
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动开时间失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// This uses the same all-or-nothing success rule as the read handler. SaveParameterComplete carries only the
        /// setting type, not which items were written. On failure listeners are not notified, and
        /// only the log records it.
        /// </summary>
        private void ISubGroupVibrationOpen_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动开时间 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    if (SaveParameterComplete != null)
                    {
                        // The event carries only the setting type, so one listener can tell which
                        // of the four writable groups finished.
                        SaveParameterComplete(SystemEnum.SystemSettingTypeEnum.VibrationOpen);
                    }
                }
                //失败
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动开时间 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion
        #region 气锤振动关

        /// <summary>
        /// 初始化加载气锤振动关参数
        /// </summary>

        private void InitLoadVibrationClose()
        {
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            ISubGroupVibrationClose = ISubServer.CreateGroup(IDeviceChannel, "VibrationClose");

                            ISubGroupVibrationClose.AsyncWriteComplete += ISubGroupVibrationClose_AsyncWriteComplete;
                            ISubGroupVibrationClose.AsyncReadComplete += ISubGroupVibrationClose_AsyncReadComplete;
                        }
                        catch (Exception ex1)
                        {
                            Log.GetIns().WriteErrorLog(ex1, Log.LogType.ERROR);
                        }
                    };

                    bw.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Handles reads that GetParameter requests for VibrationClose. When ItemValues is non-null
        /// and every ResultID is true, it turns each item into DecimalValue / 10^DecimalDigit keyed
        /// by ClientHandle. It then raises GetDoubleParameterComplete tagged VibrationClose.
        /// Otherwise it only logs the failure.
        /// </summary>
        private void ISubGroupVibrationClose_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动关时间成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    Dictionary<int, double> dicValue = new Dictionary<int, double>();
                    foreach (Item item in ItemValues)
                    {
                        // Duplicate handles keep the first item, as in the other read handlers.
                        if (!dicValue.ContainsKey(item.ClientHandle))
                        {
                            dicValue.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                        }
                    }

                    if (GetDoubleParameterComplete != null)
                    {
                        // The VibrationClose tag tells listeners which group the dictionary
                        // belongs to, because all read handlers share this one event.
                        GetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.VibrationClose, dicValue);
                    }
                }
                //失败
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动关时间失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// SaveParameterComplete is raised only when every written item reports ResultID true.
        /// </summary>
        private void ISubGroupVibrationClose_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动关时间 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    if (SaveParameterComplete != null)
                    {
                        // Raised on the device callback thread, like the read events. Listeners
                        // that update UI must marshal the call themselves.
                        SaveParameterComplete(SystemEnum.SystemSettingTypeEnum.VibrationClose);
                    }
                }
                //失败
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动关时间 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion



        #region 桶计量超时时间

        /// <summary>
        /// 初始化加载桶计量超时时间参数
        /// </summary>

        private void InitLoadMeasuringTimeout()
        {
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Same creation pattern as the vibration groups.
                            // ISubGroupMeasuringTimeout stays unassigned until this worker has
                            // run.
                            ISubGroupMeasuringTimeout = ISubServer.CreateGroup(IDeviceChannel, "MeasuringTimeout");

                            ISubGroupMeasuringTimeout.AsyncWriteComplete += ISubGroupMeasuringTimeout_AsyncWriteComplete;
                            ISubGroupMeasuringTimeout.AsyncReadComplete += ISubGroupMeasuringTimeout_AsyncReadComplete;
                        }
                        catch (Exception ex1)
                        {
                            Log.GetIns().WriteErrorLog(ex1, Log.LogType.ERROR);
                        }
                    };

                    bw.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Handles reads requested for MeasuringTimeout. It uses the all-or-nothing ResultID check
        /// and, on success, raises GetDoubleParameterComplete tagged MeasuringTimeout. An empty
        /// ItemValues array counts as success and yields an empty dictionary.
        /// </summary>
        private void ISubGroupMeasuringTimeout_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量超时时间成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    Dictionary<int, double> dicValue = new Dictionary<int, double>();
                    foreach (Item item in ItemValues)
                    {
                        if (!dicValue.ContainsKey(item.ClientHandle))
                        {
                            // Example: a stored 300 with DecimalDigit 1 is reported as 30.0.
                            dicValue.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                        }
                    }

                    if (GetDoubleParameterComplete != null)
                    {
                        GetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.MeasuringTimeout, dicValue);
                    }
                }
                //失败
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量超时时间失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Completes the MeasuringTimeout write started by SaveDoubleParameter.
        /// SaveParameterComplete is raised only when ItemValues is non-null and no item reports
        /// ResultID false. A failure is only logged.
        /// </summary>
        private void ISubGroupMeasuringTimeout_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存计量超时时间 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    if (SaveParameterComplete != null)
                    {
                        SaveParameterComplete(SystemEnum.SystemSettingTypeEnum.MeasuringTimeout);
                    }
                }
                //失败
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存计量超时时间 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion

        #region 其他

        /// <summary>
        /// 初始化加载其他参数
        /// </summary>

        private void InitLoadOtherSystemParameter()
        {
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Creates the group whose items SaveDoubleParameter writes with
                            // per-item widths chosen by item.Byte.
                            ISubGroupOtherSystemParameter = ISubServer.CreateGroup(IDeviceChannel, "OtherSystemParameter");

                            ISubGroupOtherSystemParameter.AsyncWriteComplete += ISubGroupOtherSystemParameter_AsyncWriteComplete;
                            ISubGroupOtherSystemParameter.AsyncReadComplete += ISubGroupOtherSystemParameter_AsyncReadComplete;
                        }
                        catch (Exception ex1)
                        {
                            Log.GetIns().WriteErrorLog(ex1, Log.LogType.ERROR);
                        }
                    };

                    bw.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Handles reads requested for OtherSystemParameter. Items of both widths come back through
        /// DecimalValue, so short and int items alike are reported as doubles scaled down by
        /// 10^DecimalDigit. The success rule and the first-handle-wins rule match the other read
        /// handlers.
        /// </summary>
        private void ISubGroupOtherSystemParameter_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取其他参数成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    Dictionary<int, double> dicValue = new Dictionary<int, double>();
                    foreach (Item item in ItemValues)
                    {
                        if (!dicValue.ContainsKey(item.ClientHandle))
                        {
                            // Example: an int item holding 50000 with DecimalDigit 2 is reported
                            // as 500.0.
                            dicValue.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                        }
                    }

                    if (GetDoubleParameterComplete != null)
                    {
                        GetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.OtherSystemParameter, dicValue);
                    }
                }
                //失败
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取其他参数失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Completes the OtherSystemParameter write. As with the other groups, one failed item
        /// suppresses SaveParameterComplete for the whole write, and only the log records it.
        /// </summary>
        private void ISubGroupOtherSystemParameter_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存其他参数 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    if (SaveParameterComplete != null)
                    {
                        // Listeners get no per-item result, so after a failed write they cannot
                        // tell which items the device accepted.
                        SaveParameterComplete(SystemEnum.SystemSettingTypeEnum.OtherSystemParameter);
                    }
                }
                //失败
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存其他参数 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SYSTEM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion

        #region 称量类型[列表]

        /// <summary>
        /// 初始化加载称量类型参数
        /// </summary>

        private void InitLoadMachineType()
        {
            // Creates the MachineType group the same way as the others. In this class it is only
            // read, through GetParameter, because SaveDoubleParameter has no MachineType case.
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Like the other InitLoad methods, this assigns the field on the
                            // worker thread. A GetParameter call for MachineType made before then
                            // cannot reach the group.
                            ISubGroupMachineType = ISubServer.CreateGroup(IDeviceChannel, "MachineType");

                            // Both the write-complete handler and the read-complete handler are
                            // attached, even though no save path for this setting is shown.
                            ISubGroupMachineType.AsyncWriteComplete += ISubGroupMachineType_AsyncWriteComplete;
                            ISubGroupMachineType.AsyncReadComplete += ISubGroupMachineType_AsyncReadComplete;
                        }
                        catch (Exception ex1)
                        {
                            Log.GetIns().WriteErrorLog(ex1, Log.LogType.ERROR);
                        }
                    };

                    bw.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion

    }
}
