/*
 * Drives the weighing device through an OPC server. Background workers build OPC groups and PC
 * request handshakes from the channel configuration. Public methods queue reads, writes and
 * handshake actions on tasks, and completion callbacks log the result and raise the class's
 * extension events. Each command uses a group or handshake stored by its Init method, so that
 * method must have run first; otherwise the command skips or the resulting exception is logged.
 * Several commands share a busy flag with their completion callback, and failed bucket reads and
 * failed resets are retried by calling the command again from the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using DeviceServiceEx;
using System.Windows;
using System.ComponentModel;
using System.Linq;
using DeviceServiceEx.Device;
using System.Threading.Tasks;
using DeviceServiceEx.Handshake;
using DeviceServiceEx.NetWork;
using DeviceServiceEx.NetWork.ReceiveEvent;
using ReceiveEvent = DeviceServiceEx.NetWork.ReceiveEvent;

namespace CustomScale.Business.CustomScale
{
    public partial class OPCScale
    {
        /// <summary>
        /// 外加剂计量罐重量批量读取数据变化事件
        /// </summary>
        /// <param name="dItemValues"></param>
        private void OPCGroupBucketWeighingComplete(Dictionary<int, double> dItemValues)
        {
            // Failures while creating or starting the worker are caught here; failures inside the
            // worker are caught by the inner handler. An exception thrown from DoWork would
            // otherwise surface only through the RunWorkerCompleted arguments, which are not
            // inspected.
            try
            {
                BackgroundWorker bWorker;
                bWorker = new BackgroundWorker();
                // The using block ends as soon as RunWorkerAsync returns. The DoWork delegate then
                // runs on a thread-pool thread after the block has been left.
                using (bWorker)
                {
                    bWorker.DoWork +=
                       new DoWorkEventHandler(
                           delegate(object send, DoWorkEventArgs args)
                           {
                               try
                               {
                                   
                               }
                               catch (Exception ex)
                               {
                                   // Errors in the background work are logged under COMMUNICATE,
                                   // the same category every handler in this class uses.
                                   Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                               }
                           });

                    bWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(
                        delegate(object sender, RunWorkerCompletedEventArgs args)
                        {

                        });

                    // Starts the work asynchronously, so the data-change caller is not held up by
                    // the handling of dItemValues.
                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }


        /// <summary>
        /// 看门狗回调函数
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownBucketWeighing_TimeElapsedComplete(object[] ActionEventArgs)
        {
            // Timeout path of the bucket-weighing watchdog. It marks the read as no longer
            // pending, logs the timeout in the channel's readme log (channel name joined with its
            // line number), then starts a new read through BucketWeighingRead.
            try
            {
                isBucketWeighingRead = true;

                // arrLog is a shared field and is replaced with a fresh list before every message.
                // Concurrent handlers can therefore overwrite each other's list between the Add
                // and the write.
                arrLog = new ArrayList();
                arrLog.Add("获取重量失败,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                // The flag is set before this call so that the new read starts from a state where
                // no read is recorded as outstanding.
                BucketWeighingRead();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }


        #region 外加剂计量称量罐批量读取重量
        /// <summary>
        /// OPCServer配置外加剂载入
        /// 用量读取点位
        /// </summary>
        private void InitLoadOPCMeasuringBucketWeighing()
        {
            // Group creation runs on a background worker, so the caller returns before the
            // per-bucket groups exist. A MeasuringBucketWeighingRead issued too early finds the
            // array null or short, and the exception is logged or the read skipped.
            try
            {
                BackgroundWorker bWorker;
                bWorker = new BackgroundWorker();
                using (bWorker)
                {
                    bWorker.DoWork +=
                       new DoWorkEventHandler(
                           delegate(object send, DoWorkEventArgs args)
                           {
                               try
                               {
                                   Group<Item> OPCGroupBucketWeighingattern;
                                   // Takes the first configured group named
                                   // "MeasuringBucketWeighing" as a template. If none exists, the
                                   // result is null, the next line throws, and the catch below
                                   // logs it, leaving both bucket arrays unassigned.
                                   OPCGroupBucketWeighingattern = IDeviceChannel.ListItems.Where(n => n.Name == "MeasuringBucketWeighing").FirstOrDefault();

                                   // One single-item group is built per template item, so each
                                   // bucket can be read on its own. A template with 3 items gives
                                   // 3 groups, at indexes 0 to 2.
                                   OPCGroupConduitWeighing = new Group<Item>[OPCGroupBucketWeighingattern.ListItems.Count];

                                   Item item;
                                   for (int i = 0; i < OPCGroupBucketWeighingattern.ListItems.Count; i++)
                                   {
                                       // The test holds for every i in this loop, since the array
                                       // was sized to the same count just above.
                                       if (OPCGroupConduitWeighing.Count() > i)
                                       {
                                           OPCGroupConduitWeighing[i] = new Group<Item>();
                                           OPCGroupConduitWeighing[i].ListItems = new List<Item>();
                                           // The group name is the template name plus the item's
                                           // ClientHandle. An item with handle 5 gives
                                           // "MeasuringBucketWeighing5", which keeps the group
                                           // names distinct as long as the handles are distinct.
                                           OPCGroupConduitWeighing[i].Name = OPCGroupBucketWeighingattern.Name + OPCGroupBucketWeighingattern.ListItems[i].ClientHandle;
                                           // Callbacks, sort order, transaction id, update rate
                                           // and read/write settings are copied, so every
                                           // per-bucket group behaves like the template.
                                           OPCGroupConduitWeighing[i].DataChange = OPCGroupBucketWeighingattern.DataChange;
                                           OPCGroupConduitWeighing[i].Read = OPCGroupBucketWeighingattern.Read;
                                           OPCGroupConduitWeighing[i].Sort = OPCGroupBucketWeighingattern.Sort;
                                           OPCGroupConduitWeighing[i].TransactionID = OPCGroupBucketWeighingattern.TransactionID;
                                           OPCGroupConduitWeighing[i].UpdateRate = OPCGroupBucketWeighingattern.UpdateRate;
                                           OPCGroupConduitWeighing[i].Write = OPCGroupBucketWeighingattern.Write;

                                           item = new Item();
                                           // The item address is qualified with the channel name
                                           // and a dot. Channel "Line1" with item "Weight" becomes
                                           // "Line1.Weight".
                                           item.ItemID = IDeviceChannel.Name + "." + OPCGroupBucketWeighingattern.ListItems[i].ItemID;
                                           item.ClientHandle = OPCGroupBucketWeighingattern.ListItems[i].ClientHandle;
                                           item.Name = OPCGroupBucketWeighingattern.ListItems[i].Name;
                                           item.Byte = OPCGroupBucketWeighingattern.ListItems[i].Byte;
                                           // DecimalDigit is kept because the read-complete
                                           // handler divides the raw value by 10 to this power.
                                           item.DecimalDigit = OPCGroupBucketWeighingattern.ListItems[i].DecimalDigit;

                                           OPCGroupConduitWeighing[i].ListItems.Add(item);
                                       }
                                   }

                                   // This array runs parallel to OPCGroupConduitWeighing. Index i
                                   // is the server group for bucket i, and that index is the
                                   // BucketNo taken by MeasuringBucketWeighingRead.
                                   IOPCGroupConduitWeighing = new IOPCGroup[OPCGroupBucketWeighingattern.ListItems.Count];
                                   for (int i = 0; i < IOPCGroupConduitWeighing.Count(); i++)
                                   {
                                       if (OPCGroupConduitWeighing.Count() > i)
                                       {
                                           IOPCGroupConduitWeighing[i] = IOPCServer.CreateGroup(OPCGroupConduitWeighing[i], null);
                                           // All bucket groups share one completion handler. That
                                           // handler tells the buckets apart only by the request
                                           // handle passed to AsyncRead.
                                           IOPCGroupConduitWeighing[i].AsyncReadComplete += new AsyncReadCompleteEventHandler(CustomTemplate_AsyncReadComplete);
                                       }
                                   }

                               }
                               catch (Exception ex)
                               {
                                   Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                               }
                           });

                    bWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(
                        delegate(object sender, RunWorkerCompletedEventArgs args)
                        {
                        });

                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// PLC批量读取不固定点位
        /// 强制读取
        /// </summary>
        public void MeasuringBucketWeighingRead(int BucketNo)
        {
            try
            {
                // The read is issued on a task, so the caller is not blocked and any exception is
                // logged instead of propagating.
                Task task = new Task(() =>
                    {
                        try
                        {
                            // BucketNo is a zero-based index into the server groups. A value at or
                            // above the count is ignored silently. A negative value passes this
                            // test and the indexer throws, which is logged. If the groups were
                            // never created, Count() throws on the null array and that is logged
                            // too.
                            if (IOPCGroupConduitWeighing.Count() > BucketNo)
                            {
                                // The bucket number is passed as the request handle.
                                // CustomTemplate_AsyncReadComplete parses it back to know which
                                // bucket to retry.
                                IOPCGroupConduitWeighing[BucketNo].AsyncRead(BucketNo);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                        }
                    });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// 计量读重量读取完成事件
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        void CustomTemplate_AsyncReadComplete(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                int bucketNo;
                // Recovers the bucket number from the request handle. If the handle text is not an
                // integer, TryParse leaves bucketNo at 0, so a retry would go to bucket 0.
                int.TryParse(requestHandle.ToString(), out bucketNo);

                // The read counts as good only when no item has ResultID false and no item reports
                // quality "bad" in any letter case. An empty array also passes; FirstOrDefault
                // then yields null, and the resulting exception is logged.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量通重量成功，更新队列中相对应的桶的计量重量");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, "Measuring");

                    Dictionary<int, double> dDictItemValues = new Dictionary<int, double>();
                    // Only the first item is used, which matches the one-item groups built at
                    // init. The raw value is scaled by 10 to the DecimalDigit power: 12345 with
                    // DecimalDigit 2 gives 123.45. The result is keyed by the item's ClientHandle.
                    dDictItemValues.Add(ItemValues.FirstOrDefault().ClientHandle, double.Parse((ItemValues.FirstOrDefault().DecimalValue / Math.Pow(10, ItemValues.FirstOrDefault().DecimalDigit)).ToString()));

                    //扩展
                    if (DataUpLoadMeasureBucketComplete != null)
                    {
                        // Subscribers receive a one-entry dictionary mapping the bucket's
                        // ClientHandle to its scaled weight.
                        DataUpLoadMeasureBucketComplete(dDictItemValues);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量通重量失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, "Measuring");

                    // On a failed or bad-quality read, the same bucket is read again at once.
                    // There is no retry count here, so a point that keeps failing is read again
                    // after each failure.
                    MeasuringBucketWeighingRead(bucketNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        #endregion  外加剂重量读取部分

        #region 启动
        /// <summary>
        /// OPCServer配置载入
        /// 系统启动
        /// </summary>
        private void InitLoadSystemRun()
        {
            try
            {
                BackgroundWorker bWorker;
                bWorker = new BackgroundWorker();
                using (bWorker)
                {
                    bWorker.DoWork +=
                        new DoWorkEventHandler(
                           delegate(object send, DoWorkEventArgs args)
                           {
                               // The handshake object owns the request/acknowledge exchange for
                               // the "SystemRun" point. Its completion comes back through
                               // DeviceActionComplete.
                               try
                               {
                                   //Custom
                                   IPCRequestHandshakeSystemRun = IOPCServer.CreatePCRequestHandshake(IDeviceChannel, "SystemRun");
                                   // The subscription must be made before SystemRun is called, or
                                   // the start acknowledgement would not reach SystemRunComplete.
                                   IPCRequestHandshakeSystemRun.DeviceActionComplete += new ReceiveEvent.DeviceActionEventArgs(IPCRequestHandshakeSystemRun_DeviceActionComplete);
                               }
                               catch (Exception ex)
                               {
                                   Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                               }
                           });

                    bWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(
                        delegate(object sender, RunWorkerCompletedEventArgs args)
                        {
                        });

                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// 执行系统启动
        /// </summary>
        public void SystemRun()
        {
            try
            {
                // SystemRun does nothing, without any log entry, until InitLoadSystemRun's worker
                // has stored the handshake.
                if (IPCRequestHandshakeSystemRun != null)
                {
                    Task task = new Task(() =>
                        {
                            try
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("PC 启动设备");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                                // Returns before the device acknowledges. Completion is reported
                                // later through IPCRequestHandshakeSystemRun_DeviceActionComplete.
                                IPCRequestHandshakeSystemRun.DeviceAction();
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                            }
                        });
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// 启动完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPCRequestHandshakeSystemRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 启动设备 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                //扩展
                if (SystemRunComplete != null)
                {
                    // Raised after the log entry. Subscriber exceptions are caught and logged here
                    // instead of reaching the handshake.
                    SystemRunComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }
        #endregion 启动

        #region 复归设备
        /// <summary>
        /// OPCServer配置载入
        /// PC控制复归初始化所有点位
        /// </summary>
        private void InitLoadPCControlReset()
        {
            try
            {
                BackgroundWorker bWorker;
                bWorker = new BackgroundWorker();
                using (bWorker)
                {
                    bWorker.DoWork +=
                        new DoWorkEventHandler(
                           delegate(object send, DoWorkEventArgs args)
                           {
                               // Sets up both reset mechanisms: a group that writes 0 to every
                               // point of "PCControlReset", guarded by a watchdog, and a
                               // "SystemReset" handshake used by SystemRestart.
                               try
                               {
                                   //开门狗
                                   IOPCGroupPCControlReset = IOPCServer.CreateGroup(IDeviceChannel, "PCControlReset", (ReceiveEvent.DataChangeEventHandler)null);
                                   // The group is created with a null data-change handler, so it
                                   // is used only for writes, and their results come through
                                   // AsyncWriteComplete.
                                   IOPCGroupPCControlReset.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupPCControlReset_AsyncWriteComplete);

                                   // The watchdog is created with 90 and started by SystemReset.
                                   // If it elapses before the write completes, the reset is
                                   // treated as failed and retried.
                                   DountdownPCControlReset = new Dountdown(90);
                                   DountdownPCControlReset.TimeElapsedComplete += new DountdownEventArgs(DountdownPCControlReset_TimeElapsedComplete);

                                   //Custom
                                   IPCRequestHandshakeSystemReset = IOPCServer.CreatePCRequestHandshake(IDeviceChannel, "SystemReset");
                                   IPCRequestHandshakeSystemReset.DeviceActionComplete += new ReceiveEvent.DeviceActionEventArgs(IPCRequestHandshakeSystemReset_DeviceActionComplete);

                                   // Resets the points as soon as the groups exist. This call runs
                                   // only if isPCControlReset is true at that moment; otherwise it
                                   // logs that a reset is in progress and returns.
                                   SystemReset();
                               }
                               catch (Exception ex)
                               {
                                   Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                               }
                           });

                    bWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(
                        delegate(object sender, RunWorkerCompletedEventArgs args)
                        {
                        });

                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// 执行PC控制复归初始化所有点位
        /// </summary>
        public void SystemReset()
        {
            try
            {
                // isPCControlReset means no reset write is outstanding. False refuses new resets;
                // the write-complete handler, the watchdog expiry or an exception sets it back to
                // true.
                if (isPCControlReset == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("初始化所有点位过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    return;
                }

                Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("开始复归初始化所有点位");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                            // Cleared inside the task before the watchdog and the write, so a
                            // second call arriving while the write is pending is refused by the
                            // guard above.
                            isPCControlReset = false;

                            // The watchdog is started before the write is sent, so a write that
                            // never completes still leads to a retry through
                            // DountdownPCControlReset_TimeElapsedComplete.
                            DountdownPCControlReset.Start();

                            IOPCGroupPCControlReset.ResetDeviceGroupValue();
                            // Every item of the reset group is set to "0", and all of them are
                            // written in one asynchronous request tagged with the group's
                            // TransactionID.
                            IOPCGroupPCControlReset.DeviceGroup.ListItems.ForEach(v => v.Value = "0");

                            IOPCGroupPCControlReset.AsyncWrite(IOPCGroupPCControlReset.DeviceGroup.ListItems.ToArray(), IOPCGroupPCControlReset.DeviceGroup.TransactionID);

                            arrLog = new ArrayList();
                            // This message only means the request was sent; the outcome arrives in
                            // IOPCGroupPCControlReset_AsyncWriteComplete.
                            arrLog.Add("复归初始化所有点位结束");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                        }
                        catch (Exception ex)
                        {
                            // Restores the flag on failure so a later SystemReset is not refused
                            // indefinitely.
                            isPCControlReset = true;
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                        }
                    });

                task.Start();
            }
            catch (Exception ex)
            {
                isPCControlReset = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }
        void IOPCGroupPCControlReset_AsyncWriteComplete(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The watchdog is stopped first, so a write that has already been answered does
                // not also cause a timeout retry.
                DountdownPCControlReset.Stop();
                isPCControlReset = true;

                // Success requires every returned item to have ResultID true; item quality is not
                // checked here. A null array counts as failure.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    //扩展
                    if (SystemResetComplete != null)
                    {
                        SystemResetComplete();
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    // The flag was set to true above, so this retry passes the guard and starts a
                    // new zero-write. Failures repeat the reset until one succeeds.
                    SystemReset();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// 执行看门狗回调函数
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownPCControlReset_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Set to true so the SystemReset call below is not refused by its in-progress
                // guard.
                isPCControlReset = true;

                arrLog = new ArrayList();
                arrLog.Add("PC复归初始化所有点位 失败,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                SystemReset();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// 执行复归系统
        /// </summary>
        public void SystemRestart()
        {
            try
            {
                // SystemRestart uses the "SystemReset" handshake, not the zero-write group. It
                // does nothing while the handshake is still unset.
                if (IPCRequestHandshakeSystemReset != null)
                {
                    Task task = new Task(() =>
                        {
                            try
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("PC 启动复归");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                                // The acknowledgement arrives through
                                // IPCRequestHandshakeSystemReset_DeviceActionComplete, which
                                // raises SystemRestartComplete.
                                IPCRequestHandshakeSystemReset.DeviceAction();
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                            }
                        });
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// 系统复归完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPCRequestHandshakeSystemReset_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 复归完成 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                //扩展
                if (SystemRestartComplete != null)
                {
                    // Subscribers to SystemRestartComplete are called on whatever thread the
                    // handshake raises its completion on.
                    SystemRestartComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }
        #endregion

        #region 暂停
        /// <summary>
        /// OPCServer配置载入
        /// 暂停
        /// </summary>
        private void InitLoadPause()
        {
            try
            {
                BackgroundWorker bWorker;
                bWorker = new BackgroundWorker();
                using (bWorker)
                {
                    bWorker.DoWork +=
                        new DoWorkEventHandler(
                           delegate(object send, DoWorkEventArgs args)
                           {
                               try
                               {
                                   // The pause group has no data-change handler and is only
                                   // written; results come through
                                   // IOPCGroupPause_AsyncWriteComplete.
                                   IOPCGroupPause = IOPCServer.CreateGroup(IDeviceChannel, "PCControlPause", (ReceiveEvent.DataChangeEventHandler)null);
                                   IOPCGroupPause.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupPause_AsyncWriteComplete);
                               }
                               catch (Exception ex)
                               {
                                   Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                               }
                           });

                    bWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(
                        delegate(object sender, RunWorkerCompletedEventArgs args)
                        {
                        });

                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// 暂停设备
        /// </summary>
        /// <param name="value"></param>
        public void Pause(bool value)
        {
            try
            {
                // isPause guards against a new pause write while it is false. It is set to true by
                // the write-complete handler or after an exception.
                if (isPause == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入暂停值过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    return;
                }

                Task task = new Task(() =>
                    {
                        try
                        {
                            // Writes one item keyed "Pause" with "1" for true and "0" for false.
                            // Both its ClientHandle and the request handle are the group's
                            // TransactionID.
                            IOPCGroupPause.AsyncWrite(new Item() { KeyName = "Pause", Value = value ? "1" : "0", ClientHandle = IOPCGroupPause.DeviceGroup.TransactionID }, IOPCGroupPause.DeviceGroup.TransactionID);
                        }
                        catch (Exception ex)
                        {
                            isPause = true;
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                        }
                    });

                task.Start();
            }
            catch (Exception ex)
            {
                isPause = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }
        void IOPCGroupPause_AsyncWriteComplete(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Any completion, failed or not, restores the flag first, so the next Pause call
                // is accepted.
                isPause = true;

                int transactionID;
                int.TryParse(requestHandle.ToString(), out transactionID);

                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    // The message is chosen by whether the returned request handle equals the
                    // group's TransactionID, not by the value that was written.
                    if(transactionID == IOPCGroupPause.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);
   
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    }
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }
        #endregion 暂停

        #region 手自动切换
        /// <summary>
        /// OPCServer配置载入
        /// 手自动切换
        /// </summary>
        private void InitLoadAuto_Maual()
        {
            try
            {
                BackgroundWorker bWorker;
                bWorker = new BackgroundWorker();
                using (bWorker)
                {
                    bWorker.DoWork +=
                        new DoWorkEventHandler(
                           delegate(object send, DoWorkEventArgs args)
                           {
                               // Creates the write-only group for the "PCControlAuto_Manual"
                               // points; completions go to
                               // IOPCGroupAuto_Manual_AsyncWriteComplete.
                               try
                               {
                                   //手自动切换
                                   IOPCGroupAuto_Manual = IOPCServer.CreateGroup(IDeviceChannel, "PCControlAuto_Manual", (ReceiveEvent.DataChangeEventHandler)null);
                                   IOPCGroupAuto_Manual.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupAuto_Manual_AsyncWriteComplete);
                               }
                               catch (Exception ex)
                               {
                                   Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                               }
                           });

                    bWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(
                        delegate(object sender, RunWorkerCompletedEventArgs args)
                        {
                        });

                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// 手自动切换
        /// </summary>
        /// <param name="value"></param>
        public void Auto_Maunal(bool value)
        {
            try
            {
                // Auto_Maunal has no in-progress check, so every call starts a new write even
                // while an earlier one is pending.
                Task task = new Task(() =>
                    {
                        try
                        {
                                // Writes one item keyed "Auto_Manual", "1" for true and "0" for
                                // false, tagged with the group's TransactionID.
                                IOPCGroupAuto_Manual.AsyncWrite(new Item() { KeyName = "Auto_Manual", Value = value ? "1" : "0", ClientHandle = IOPCGroupAuto_Manual.DeviceGroup.TransactionID }, IOPCGroupAuto_Manual.DeviceGroup.TransactionID);
                        }
                        catch (Exception ex)
                        {
                            isAuto_Manual = true;
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                        }
                    });

                task.Start();
            }
            catch (Exception ex)
            {
                isAuto_Manual = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }
        void IOPCGroupAuto_Manual_AsyncWriteComplete(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Restores isAuto_Manual on every completion, including failed ones.
                isAuto_Manual = true;

                int transactionID;
                int.TryParse(requestHandle.ToString(), out transactionID);

                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC手自动切换 成功");
                    // Unlike the other handlers, this message is written without the channel name
                    // and line number.
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM);
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }
        #endregion 手自动切换

        #region 报警
        /// <summary>
        /// OPCServer配置载入
        /// 报警
        /// </summary>
        private void InitLoadPCAlarm()
        {
            try
            {
                BackgroundWorker bWorker;
                bWorker = new BackgroundWorker();
                using (bWorker)
                {
                    bWorker.DoWork +=
                        new DoWorkEventHandler(
                           delegate(object send, DoWorkEventArgs args)
                           {
                               // Creates the write-only group for the "PCAlarm" points; write
                               // completions go to IOPCGroupPCAlarm_AsyncWriteComplete.
                               try
                               {
                                   //报警
                                   IOPCGroupPCAlarm = IOPCServer.CreateGroup(IDeviceChannel, "PCAlarm", (ReceiveEvent.DataChangeEventHandler)null);
                                   IOPCGroupPCAlarm.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupPCAlarm_AsyncWriteComplete);
                               }
                               catch (Exception ex)
                               {
                                   Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                               }
                           });

                    bWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(
                        delegate(object sender, RunWorkerCompletedEventArgs args)
                        {
                        });

                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }

        /// <summary>
        /// 报警
        /// </summary>
        /// <param name="value"></param>
        public void PCAlarmWrite(bool value)
        {
            try
            {
                // isPCAlarm false means an alarm write is still in progress. The call is then
                // refused, and the refusal is logged without the channel suffix.
                if (isPCAlarm == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入报警值过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CUSTOM);

                    return;
                }

                Task task = new Task(() =>
                    {
                        try
                        {
                                // Writes one item keyed "Alarm", "1" for true and "0" for false,
                                // tagged with the group's TransactionID.
                                IOPCGroupPCAlarm.AsyncWrite(new Item() { KeyName = "Alarm", Value = value ? "1" : "0", ClientHandle = IOPCGroupPCAlarm.DeviceGroup.TransactionID }, IOPCGroupPCAlarm.DeviceGroup.TransactionID);
                        }
                        catch (Exception ex)
                        {
                            // Restores isPCAlarm after a failed write so later alarm writes are
                            // not refused.
                            isPCAlarm = true;
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
                        }
                    });

                task.Start();
            }
            catch (Exception ex)
            {
                isPCAlarm = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.COMMUNICATE);
            }
        }
        #endregion 报警
    }
}
