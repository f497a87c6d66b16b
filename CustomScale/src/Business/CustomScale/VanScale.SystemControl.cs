/*
 * Drives a small batching scale's PLC through OPC groups and handshakes, covering bucket weight
 * reads, measuring-bucket weights, system run, reset and restart, pause, auto/manual, PC alarm and
 * the live scale value. Most features pair an InitLoad method with a public trigger: the InitLoad
 * method creates a group or handshake on a background worker and wires its completion handler, and
 * the trigger issues the asynchronous read, write or handshake on a Task. Completion handlers turn
 * raw item values into doubles computed as DecimalValue / 10^DecimalDigit, keyed by ClientHandle,
 * and raise the class's events. The flags isPCControlReset, isPause and isPCAlarm act as
 * in-progress guards: a trigger returns early while its flag is false, and the completion, timeout
 * or catch path sets it back to true. Several failure paths retry by calling the trigger again,
 * and Dountdown timers send a missing reply down that same retry path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using DriverServiceEx.ReceiveEvent;

namespace CustomScale.Business.CustomScale
{
    /// <summary>
    /// 自定义配料小秤事件
    /// </summary>
    public partial class VanScale
    {
        #region OPC 读取重量

        /// <summary>
        /// OPC 读取重量 回调事件
        /// <remarks>OPC 读取重量 回调事件</remarks>
        /// </summary>
        /// <param name="ItemValues">读取Item</param>
        /// <param name="requestHandle"></param>
        private void ISubGroupBucketWeighing_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                #region 停止计更

                // Stops the timeout countdown before doing anything else, so that once a reply has
                // arrived the timeout handler below does not also fire and start a second read.
                DountdownBucketWeighing.Stop();

                #endregion

                // Both this handler and the timeout handler set the flag to true, so the read
                // counts as finished whether it ended in a reply or in a timeout.
                isBucketWeighingRead = true;

                // Success means the array is non-null and no item has ResultID false. An empty
                // array also passes and produces an empty dictionary. A null array, or a single
                // failed item, sends the whole batch to the retry branch.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    #region Log

                    arrLog = new ArrayList();
                    arrLog.Add("获取重量成功，更新队列中相对应的桶的计量重量");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    #endregion

                    #region 赋值

                    // Maps each item's ClientHandle to its scaled weight. For example,
                    // DecimalValue 12345 with DecimalDigit 2 gives 12345 / 10^2 = 123.45.
                    Dictionary<int, double> dItemValues = new Dictionary<int, double>();
                    foreach (Item item in ItemValues)
                    {
                        // If two items share a ClientHandle, the first one is kept and later ones
                        // are ignored. Without this check, Dictionary.Add would throw and the
                        // exception would lose the whole batch.
                        if (!dItemValues.ContainsKey(item.ClientHandle))
                        {
                            dItemValues.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10d, item.DecimalDigit));
                        }
                    }

                    // The handler hands off the dictionary and returns at once. Subscribers
                    // receive it later, on a BackgroundWorker thread.
                    OPCGroupBucketWeighingComplete(dItemValues);

                    #endregion
                }
                else
                {
                    #region Log

                    arrLog = new ArrayList();
                    arrLog.Add("获取重量失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    #endregion

                    #region 获取重量失败

                    // On failure it calls BucketWeighingRead right away to issue the read again.
                    // This path has no delay between attempts.
                    BucketWeighingRead();

                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// OPC 读取重量 读取完成
        /// <remarks>OPC 读取重量 读取完成</remarks>
        /// <param name="dItemValues">桶的重量字典</param>
        /// </summary>
        private void OPCGroupBucketWeighingComplete(Dictionary<int, double> dItemValues)
        {
            try
            {
                // Subscribers to DataUpLoadBucketComplete are invoked on a background worker thread, not on the OPC
                // callback thread, so handlers must not touch UI controls directly and a slow
                // handler does not block further OPC callbacks.
                using (BackgroundWorker LoadBackgroundWorker = new BackgroundWorker())
                {
                    LoadBackgroundWorker.DoWork += delegate
                    {
                        // The handler copies the event delegate to a local before the null check.
                        // That way a subscriber removed between the check and the call cannot make
                        // the invocation hit null.
                        DataUpLoadEventArgs args = this.DataUpLoadBucketComplete;

                        if (args != null)
                        {
                            args(dItemValues);
                        }
                    };

                    // The empty RunWorkerCompleted handler does nothing. The worker only exists so
                    // that DoWork runs off the calling thread.
                    LoadBackgroundWorker.RunWorkerCompleted += delegate { };

                    LoadBackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// 计时器 OPC 读取重量 超时
        /// <remarks>计时器 OPC 读取重量 超时</remarks>
        /// </summary>
        /// <param name="ActionEventArgs">动作集合</param>
        private void DountdownBucketWeighing_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // A timeout is handled like a failed read: the flag is set and the read is issued
                // again through BucketWeighingRead.
                isBucketWeighingRead = true;

                #region Log

                arrLog = new ArrayList();
                arrLog.Add("获取重量失败,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                #endregion

                #region 获取重量失败

                BucketWeighingRead();

                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        #endregion

        #region 桶的重量数据

        /// <summary>
        /// OPC 属性和回调服务 初始化连接
        /// <remarks>OPC 属性和回调服务 初始化连接</remarks>
        /// </summary>
        private void InitLoadSubMeasuringBucketWeighing()
        {
            try
            {
                // Creates 24 groups named WeighingData_01 to WeighingData_24 (i.ToString("00")
                // turns 5 into "05"). Bucket number N is stored at index N - 1, so valid bucket
                // numbers are 1 to 24.
                ISubGroupConduitWeighing = new ISubGroup[24];
                for (int i = 1; i <= 24; i++)
                {
                    ISubGroupConduitWeighing[i - 1] = ISubServer.CreateGroup(IDeviceChannel, "WeighingData_" + i.ToString("00"));
                    // All 24 groups share one completion handler. The handler tells them apart
                    // only by the requestHandle passed to AsyncRead.
                    ISubGroupConduitWeighing[i - 1].AsyncReadComplete += new AsyncReadCompleteEventHandler(CustomTemplate_AsyncReadComplete);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// 计量通重量
        /// <remarks>计量通重量</remarks>
        /// </summary>
        public void MeasuringBucketWeighingRead(int BucketNo)
        {
            try
            {
                Task task = new Task(delegate
                {
                    // Reads every item of the bucket's group and passes BucketNo as the request
                    // handle. CustomTemplate_AsyncReadComplete parses that handle back to find the
                    // bucket to retry. A BucketNo outside 1 to 24 throws inside the task, not in
                    // this try block.
                    ISubGroupConduitWeighing[BucketNo - 1].AsyncRead(ISubGroupConduitWeighing[BucketNo - 1].DeviceGroup.ListItems.ToArray(), BucketNo);
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// 计量通重量 读取回调
        /// <remarks>计量通重量 读取回调</remarks>
        /// </summary>
        /// <param name="ItemValues">读取要的值</param>
        /// <param name="requestHandle">序号</param>
        private void CustomTemplate_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                int BucketNo;
                // Recovers the bucket number from the request handle. If TryParse fails, BucketNo
                // is left at 0.
                int.TryParse(requestHandle.ToString(), out BucketNo);

                // Uses the same all-items-succeeded test as the bucket weighing callback: the
                // array must be non-null and contain no item with ResultID false.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    #region Log

                    arrLog = new ArrayList();
                    arrLog.Add("获取计量通重量成功，更新队列中相对应的桶的计量重量");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, "Measuring");
                    
                    #endregion

                    #region 赋值

                    Dictionary<int, double> dItemValues = new Dictionary<int, double>();
                    // Only the first item is used. Its ClientHandle becomes the key and its value
                    // is scaled by 10^DecimalDigit, then passed through its string form and parsed
                    // back to a double. An empty array makes FirstOrDefault return null, and the
                    // exception is only logged.
                    dItemValues.Add(ItemValues.FirstOrDefault().ClientHandle, double.Parse((ItemValues.FirstOrDefault().DecimalValue / Math.Pow(10d, ItemValues.FirstOrDefault().DecimalDigit)).ToString()));
                    if (DataUpLoadMeasureBucketComplete != null)
                    {
                        // Unlike DataUpLoadBucketComplete, this event is raised directly inside
                        // the read callback, not on a BackgroundWorker.
                        DataUpLoadMeasureBucketComplete(dItemValues);
                    }

                    #endregion
                }
                else
                {
                    #region Log

                    arrLog = new ArrayList();
                    arrLog.Add("获取计量通重量失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, "Measuring");
                    
                    #endregion

                    // On failure it requests the same bucket again, using the number parsed from
                    // the handle. The retry has no delay and no limit.
                    MeasuringBucketWeighingRead(BucketNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        #endregion

        #region 系统开始启动

        /// <summary>
        /// OPC 属性和回调服务 初始化连接
        /// <remarks>OPC 属性和回调服务 初始化连接</remarks>
        /// </summary>
        private void InitLoadSystemRun()
        {
            try
            {
                using (BackgroundWorker LoadBackgroundWorker = new BackgroundWorker())
                {
                    LoadBackgroundWorker.DoWork += delegate
                    {
                        try
                        {
                            // Creates the "SystemRun" handshake on the worker thread. Until this
                            // assignment runs, the field stays null and SystemRun ignores calls.
                            IPCRequestHandshakeSystemRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "SystemRun");
                            IPCRequestHandshakeSystemRun.DeviceActionComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPCRequestHandshakeSystemRun_DeviceActionComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
                        }
                    };

                    LoadBackgroundWorker.RunWorkerCompleted += delegate {};

                    LoadBackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// 系统开始启动
        /// <remarks>系统开始启动</remarks>
        /// </summary>
        public void SystemRun()
        {
            try
            {
                // If the handshake has not been created yet, the call is dropped without logging.
                if (IPCRequestHandshakeSystemRun != null)
                {
                    Task task = new Task(delegate
                    {
                        try
                        {
                            #region Log

                            arrLog = new ArrayList();
                            arrLog.Add("PC 启动设备");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                            #endregion

                            // Starts the start handshake with the PLC. The result comes back
                            // through IPCRequestHandshakeSystemRun_DeviceActionComplete, not from
                            // this call.
                            IPCRequestHandshakeSystemRun.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// 系统开始回调
        /// <remarks>系统开始回调</remarks>
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPCRequestHandshakeSystemRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                #region Log

                arrLog = new ArrayList();
                arrLog.Add("PC 启动设备 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                #endregion

                // SystemRunComplete is raised once the PLC reports the start handshake as complete.
                if (SystemRunComplete != null)
                {
                    SystemRunComplete();
                } 
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        #endregion

        #region 系统复归

        /// <summary>
        /// OPC 属性和回调服务 初始化连接
        /// <remarks>OPC 属性和回调服务 初始化连接</remarks>
        /// </summary>
        private void InitLoadPCControlReset()
        {
            try
            {
                using (BackgroundWorker LoadBackgroundWorker = new BackgroundWorker())
                {
                    LoadBackgroundWorker.DoWork += delegate
                    {
                        try
                        {
                            #region 系统复归所有点位

                            // The order of steps matters. SystemReset, called at the end of this
                            // block, uses both ISubGroupPCControlReset and
                            // DountdownPCControlReset, so the group and the countdown must exist
                            // before it runs.
                            ISubGroupPCControlReset = ISubServer.CreateGroup(IDeviceChannel, "SystemReset");
                            ISubGroupPCControlReset.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(ISubGroupPCControlReset_AsyncWriteComplete);

                            #endregion

                            #region 计时器触发 初始化超时

                            //计时器
                            DountdownPCControlReset = new Dountdown(90);
                            // The countdown built with 90 fires
                            // DountdownPCControlReset_TimeElapsedComplete when the reset write
                            // gets no reply in time. The write-complete handler stops it.
                            DountdownPCControlReset.TimeElapsedComplete += new DountdownEventArgs(DountdownPCControlReset_TimeElapsedComplete);

                            #endregion

                            #region 请求启动

                            // The "DeviceRestart" handshake is stored in
                            // IPCRequestHandshakeSystemReset, and SystemRestart uses that field.
                            IPCRequestHandshakeSystemReset = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "DeviceRestart");
                            IPCRequestHandshakeSystemReset.DeviceActionComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPCRequestHandshakeSystemReset_DeviceActionComplete);

                            #endregion

                            #region 写入所有点位

                            // Issues the first reset write as soon as setup is done. It goes ahead
                            // only if isPCControlReset is already true at this point.
                            SystemReset();

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
                        }
                    };

                    LoadBackgroundWorker.RunWorkerCompleted += delegate{};

                    LoadBackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        #region 系统复归所有点位

        /// <summary>
        /// 系统复归所有点位
        /// <remarks>系统复归所有点位</remarks>
        /// </summary>
        public void SystemReset()
        {
            try
            {
                // isPCControlReset works as a busy flag: false means a reset write is outstanding.
                // A call made during that time is only logged and dropped.
                if (!isPCControlReset)
                {
                    #region Log

                    arrLog = new ArrayList();
                    arrLog.Add("初始化所有点位过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    #endregion

                    return;
                }

                Task task = new Task(delegate
                {
                    try
                    {
                        #region Log
                        
                        arrLog = new ArrayList();
                        arrLog.Add("开始复归初始化所有点位");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);
                        
                        #endregion

                        #region 写入初始化所有点位

                        // The flag is cleared before the write so that other callers are turned
                        // away. The timer is started before the write so that a reply that never
                        // comes still ends in the timeout handler.
                        isPCControlReset = false;
                        DountdownPCControlReset.Start();
                        // Resets the group's values, then sets every item to "0", then writes all
                        // items in one AsyncWrite tagged with the group's TransactionID.
                        ISubGroupPCControlReset.ResetDeviceGroupValue();
                        ISubGroupPCControlReset.DeviceGroup.ListItems.ForEach(v => v.Value = "0");
                        ISubGroupPCControlReset.AsyncWrite(ISubGroupPCControlReset.DeviceGroup.ListItems.ToArray(), ISubGroupPCControlReset.DeviceGroup.TransactionID);

                        #endregion

                        #region Log

                        // The end-of-reset log only means the write was issued. Whether it
                        // succeeded is reported later, in
                        // ISubGroupPCControlReset_AsyncWriteComplete.
                        arrLog = new ArrayList();
                        arrLog.Add("复归初始化所有点位结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);
                        
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Restores the flag when issuing the write throws. Otherwise the flag
                        // would stay false and every later SystemReset call would be dropped.
                        isPCControlReset = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                // Also restores the flag when creating or starting the task throws.
                isPCControlReset = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// PC 请求 PLC 设备重启 回调异步写入时触发事件
        /// <remarks>PC 请求 PLC 设备重启 回调异步写入时触发事件</remarks>
        /// </summary>
        /// <param name="ItemValues">写入的集合</param>
        /// <param name="requestHandle">请求事务</param>
        private void ISubGroupPCControlReset_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                #region 停止计更

                // Stops the timeout first, so a late timer cannot start a second reset after this
                // reply.
                DountdownPCControlReset.Stop();

                #endregion
                
                // The flag must be true before the retry in the else branch. SystemReset returns
                // early while it is false.
                isPCControlReset = true;

                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    #region Log

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC复归初始化所有点位 成功"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    #endregion

                    #region 写入成功 发送事件

                    // SystemResetComplete is raised only when every point was written successfully.
                    if (SystemResetComplete != null)
                    {
                        SystemResetComplete();
                    }

                    #endregion
                }
                else
                {
                    #region Log

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC复归初始化所有点位 失败"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    #endregion

                    #region 写入失败

                    // A write in which any item failed is retried in full by calling SystemReset
                    // again, with no limit on attempts.
                    SystemReset();

                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }
        
        /// <summary>
        /// 计时器初始化所有点位超时
        /// <remarks>计时器初始化所有点位超时</remarks>
        /// </summary>
        /// <param name="ActionEventArgs">动作集合</param>
        private void DountdownPCControlReset_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Clears the busy state so that the SystemReset call below is not turned away by
                // its own guard.
                isPCControlReset = true;

                #region Log

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC复归初始化所有点位 失败,超时"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                #endregion

                // A timeout leads to a fresh reset write, the same as a failed write.
                SystemReset();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        #endregion

        #region PLC 设备重启

        /// <summary>
        /// PC 请求 PLC 设备重启
        /// <remarks>PC 请求 PLC 设备重启</remarks>
        /// </summary>
        public void SystemRestart()
        {
            try
            {
                // Uses the "DeviceRestart" handshake created in InitLoadPCControlReset. Calls made
                // before that setup finishes are dropped.
                if (IPCRequestHandshakeSystemReset != null)
                {
                    Task task = new Task(delegate
                    {
                        try
                        {
                            #region Log

                            arrLog = new ArrayList();
                            arrLog.Add("PC 启动复归");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                            #endregion

                            // The completion is reported asynchronously through
                            // IPCRequestHandshakeSystemReset_DeviceActionComplete.
                            IPCRequestHandshakeSystemReset.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// 设备重启 回调
        /// <remarks>设备重启 回调</remarks>
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPCRequestHandshakeSystemReset_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                #region Log

                arrLog = new ArrayList();
                arrLog.Add("PC 复归完成 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                #endregion

                #region 系统归初始化完成事件

                // SystemRestartComplete is raised when the PLC reports the restart handshake as complete.
                if (SystemRestartComplete != null)
                {
                    SystemRestartComplete();
                }

                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }
        #endregion

        #endregion

        #region 系统开始

        /// <summary>
        /// OPC 属性和回调服务 初始化连接
        /// <remarks>OPC 属性和回调服务 初始化连接</remarks>
        /// </summary>
        private void InitLoadPause()
        {
            try
            {
                using (BackgroundWorker LoadBackgroundWorker = new BackgroundWorker())
                {
                    LoadBackgroundWorker.DoWork += delegate
                    {
                        try
                        {
                            // Creates the "PCControlPause" group. Pause writes to this group and
                            // relies on it already existing.
                            ISubGroupPause = ISubServer.CreateGroup(IDeviceChannel, "PCControlPause");
                            ISubGroupPause.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(ISubGroupPause_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
                        }
                    };

                    LoadBackgroundWorker.RunWorkerCompleted += delegate { };

                    LoadBackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// PC请求开始
        /// <remarks>PC请求开始</remarks>
        /// </summary>
        public void Pause(bool value)
        {
            try
            {
                // isPause is the in-progress guard for pause writes. While it is false the call is
                // logged and ignored.
                if (!isPause)
                {
                    #region Log

                    arrLog = new ArrayList();
                    arrLog.Add("写入暂停值过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    #endregion

                    return;
                }

                Task task = new Task(delegate
                {
                    // Writes the boolean to the pause group, tagged with the group's current
                    // TransactionID. Exceptions thrown inside the task are not caught by this
                    // method's try block.
                    ISubGroupPause.AsyncWrite(value, ISubGroupPause.DeviceGroup.TransactionID);
                });
                task.Start();
            }
            catch (Exception ex)
            {
                // Restores the guard if setting up the task throws, so later pause calls are not
                // blocked.
                isPause = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// PC写入暂停异步写入时触发事件
        /// <remarks>PC写入开始异步写入时触发事件</remarks>
        /// </summary>
        /// <param name="ItemValues">写入的集合</param>
        /// <param name="requestHandle">请求事务</param>
        private void ISubGroupPause_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The guard is set back to true before the result is checked, so the next Pause
                // call is accepted even after a failed write.
                isPause = true;

                int TransactionID;
                int.TryParse(requestHandle.ToString(), out TransactionID);
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    // The True/False label in the log depends only on whether the returned handle
                    // equals the group's current TransactionID. It does not depend on the value
                    // that was written.
                    if (TransactionID == ISubGroupPause.DeviceGroup.TransactionID)
                    {
                        #region Log

                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                        #endregion
                    }
                    else
                    {
                        #region Log

                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, IDeviceChannel.Name + IDeviceChannel.LineNo);

                        #endregion
                    }
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        #endregion

        #region 手自动

        /// <summary>
        /// OPC 属性和回调服务 初始化连接
        /// <remarks>OPC 属性和回调服务 初始化连接</remarks>
        /// </summary>
        private void InitLoadAuto_Maual()
        {
            try
            {
                using (BackgroundWorker LoadBackgroundWorker = new BackgroundWorker())
                {
                    LoadBackgroundWorker.DoWork += delegate
                    {
                        try
                        {
                            // Creates the "PCControlAuto_Manual" group that Auto_Maunal writes to.
                            ISubGroupAuto_Manual = ISubServer.CreateGroup(IDeviceChannel, "PCControlAuto_Manual");
                            ISubGroupAuto_Manual.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(ISubGroupAuto_Manual_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
                        }
                    };

                    LoadBackgroundWorker.RunWorkerCompleted += delegate { };

                    LoadBackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// PC手自动切换
        /// <remarks>PC手自动切换</remarks>
        /// </summary>
        public void Auto_Maunal(bool value)
        {
            try
            {
               
                // Unlike Pause and PCAlarmWrite, this method has no in-progress check, so every
                // call issues a write.
                Task task = new Task(delegate
                {
                      ISubGroupAuto_Manual.AsyncWrite(value, ISubGroupAuto_Manual.DeviceGroup.TransactionID);
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isAuto_Manual = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// PC写入手自动异步写入时触发事件
        /// <remarks>PC写入手自动异步写入时触发事件</remarks>
        /// </summary>
        /// <param name="ItemValues">写入的集合</param>
        /// <param name="requestHandle">请求序号</param>
        private void ISubGroupAuto_Manual_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Sets isAuto_Manual back to true on every completion, whether or not the write
                // succeeded.
                isAuto_Manual = true;

                int TransactionID;
                int.TryParse(requestHandle.ToString(), out TransactionID);
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    #region Log

                    arrLog = new ArrayList();
                    arrLog.Add("PC手自动切换 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG);

                    #endregion
                }
                else
                {
            
                }
               
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        #endregion

        #region PC报警

        /// <summary>
        /// OPC 属性和回调服务 初始化连接
        /// <remarks>OPC 属性和回调服务 初始化连接</remarks>
        /// </summary>
        private void InitLoadPCAlarm()
        {
            try
            {
                using (BackgroundWorker LoadBackgroundWorker = new BackgroundWorker())
                {
                    LoadBackgroundWorker.DoWork += delegate
                    {
                        try
                        {
                            // Creates the "PCAlarm" group that PCAlarmWrite writes to.
                            ISubGroupPCAlarm = ISubServer.CreateGroup(IDeviceChannel, "PCAlarm");
                            ISubGroupPCAlarm.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(ISubGroupPCAlarm_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
                        }
                    };

                    LoadBackgroundWorker.RunWorkerCompleted += delegate { };

                    LoadBackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// PC 报警
        /// <remarks>PC 报警</remarks>
        /// </summary>
        public void PCAlarmWrite(bool value)
        {
            try
            {
                // isPCAlarm is the in-progress guard for alarm writes. While it is false the call
                // is logged and dropped.
                if (!isPCAlarm)
                {
                    #region Log

                    arrLog = new ArrayList();
                    arrLog.Add("写入报警值过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG);

                    #endregion

                    return;
                }

                Task task = new Task(delegate
                {
                    ISubGroupPCAlarm.AsyncWrite(value, ISubGroupPCAlarm.DeviceGroup.TransactionID);
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isPCAlarm = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// PC 报警 异步写入时触发事件
        /// <remarks>PC 报警 异步写入时触发事件</remarks>
        /// </summary>
        /// <param name="ItemValues">写入的集合</param>
        /// <param name="requestHandle">事务序号</param>
        private void ISubGroupPCAlarm_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The guard is restored before the result is examined. This is why the retries
                // below get past PCAlarmWrite's own check.
                isPCAlarm = true;

                int TransactionID;
                // Recovers the transaction ID from the request handle. If parsing fails,
                // TransactionID is 0.
                int.TryParse(requestHandle.ToString(), out TransactionID);
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    #region Log

                    // A handle that matches the group's current TransactionID is logged as True,
                    // and any other handle as False.
                    if (TransactionID == ISubGroupPCAlarm.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG);
                    }

                    #endregion
                }
                else
                {
                    #region 再次发送报警

                    // A failed write is retried with true or false according to the same
                    // TransactionID comparison. The retry runs straight from this handler and has
                    // no limit.
                    if (TransactionID == ISubGroupPCAlarm.DeviceGroup.TransactionID)
                    {
                        #region Log

                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm True 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG);
                        PCAlarmWrite(true);

                        #endregion
                    }
                    else
                    {
                        #region Log

                        arrLog = new ArrayList();
                        arrLog.Add("PC Alarm False 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG);
                        PCAlarmWrite(false);

                        #endregion
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        #endregion

        #region 读取称的实时重量

        /// <summary>
        /// OPC 属性和回调服务 初始化连接
        /// <remarks>OPC 属性和回调服务 初始化连接</remarks>
        /// </summary>
        private void InitLoadSubScaleRealValue()
        {
            try
            {
                using (BackgroundWorker LoadBackgroundWorker = new BackgroundWorker())
                {
                    LoadBackgroundWorker.DoWork += delegate
                    {
                        try
                        {
                            // Creates the "ScaleValue" group and subscribes to DataChanged rather
                            // than issuing reads. Values arrive as the data changes, not on
                            // request.
                            ISubGroupScaleRealValue = ISubServer.CreateGroup(IDeviceChannel, "ScaleValue");
                            ISubGroupScaleRealValue.DataChanged += new DataChangedEventHandler(ISubGroupScaleRealValue_DataChanged);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
                        }
                    };

                    LoadBackgroundWorker.RunWorkerCompleted += delegate { };

                    LoadBackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        /// <summary>
        /// OPC 读取容器重量 读取完成
        /// <remarks>OPC 读取容器重量 读取完成</remarks>
        /// </summary>
        /// <param name="ItemValues">容器的重量</param>
        /// <param name="requestHandle"></param>
        private void ISubGroupScaleRealValue_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A null array ends the handler quietly, and ScaleRealTimeValue is not raised.
                if (ItemValues != null)
                {
                    Dictionary<int, double> dItemValues = new Dictionary<int, double>();
                    foreach (Item item in ItemValues)
                    {
                        // Unlike the bucket reads, items are filtered one by one: failed items are
                        // left out and ScaleRealTimeValue still fires, possibly with an empty dictionary. A
                        // duplicate ClientHandle here throws and the whole update is lost.
                        if (item.ResultID)
                        {
                            dItemValues.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10d, item.DecimalDigit));
                        }
                    }

                    if (ScaleRealTimeValue != null)
                    {
                        // Raised directly inside the DataChanged callback, with values scaled by
                        // 10^DecimalDigit. For example, DecimalValue 5000 with DecimalDigit 3
                        // gives 5.0.
                        ScaleRealTimeValue(dItemValues);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.EXCEPTION);
            }
        }

        #endregion
    }
}
