/*
 * Partial OPCScale logic that loads and saves groups of device settings (other system parameters,
 * machine type, blanking way, empty-machine test) and writes barcode-scan flags through an OPC
 * server connection. Each InitLoad method creates a named group on a background thread and
 * attaches that group's read- and write-complete handlers, so the matching group field is only
 * usable after the worker has run. Read handlers check every returned item, turn the items into a
 * dictionary keyed by ClientHandle and raise a parameter event tagged with a SystemSettingTypeEnum
 * value; write handlers raise SaveParameterComplete with the same tag. Barcode writes are gated by
 * the shared isBarcodeCodeScanning flag, and their completion handler decodes the request handle
 * to pick a callback or re-issue a failed write.
 */
using CustomScale.Business.CustomModel;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;

namespace CustomScale.Business.CustomScale
{
    public partial class OPCScale
    {
        /// <summary>
        /// 获取其他参数成功后
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupOtherSystemParameter_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            // Any exception, including a NullReferenceException from an item whose Quality is
            // null, is caught below and only logged, so no event is raised for that read.
            try
            {
                // A read counts as good only when the array is non-null and no item has ResultID
                // false or a Quality equal to "bad" in any letter case; an empty array passes and
                // produces an empty dictionary.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    //写日志
                    arrLog = new ArrayList();
                    // arrLog is a shared field that is replaced on each call, not a local, so
                    // every handler in this class writes through the same reference.
                    arrLog.Add("获取其他参数成功");
                    // The log target is the channel name joined with its line number, so each
                    // device line writes to its own readme log.
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    //参数列表
                    Dictionary<int, double> Params = new Dictionary<int, double>();

                    //得到所有参数值
                    foreach (Item item in ItemValues)
                    {
                        // If two items share a ClientHandle, only the first one's value is kept
                        // and later ones are skipped instead of throwing on Add.
                        if (!Params.ContainsKey(item.ClientHandle))
                        {
                            // The raw integer is scaled by its own decimal-place count: a
                            // DecimalValue of 1234 with DecimalDigit 2 becomes 1234 / 10^2 =
                            // 12.34.
                            Params.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                        }
                    }

                    //给参数赋值
                    if (GetDoubleParameterComplete != null)
                    {
                        // Subscribers receive the whole set in one call, keyed by ClientHandle and
                        // tagged OtherSystemParameter so a shared handler can tell which settings
                        // group answered.
                        GetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.OtherSystemParameter, Params);
                    }
                }
                else
                {
                    // A failed read is written at INFO level, not as an error, and no event is
                    // raised, so subscribers waiting for values get no callback.
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("获取其他参数失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                // Only exceptions go to the error log; a bad-quality read never reaches this
                // block.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }


        /// <summary>
        /// 保存其他参数 成功
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupOtherSystemParameter_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            // Any exception from logging or from a SaveParameterComplete subscriber ends up here
            // and is only logged.
            try
            {
                // Write success checks ResultID alone; Quality is not examined for writes, unlike
                // the read handlers. An empty array counts as success.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写日志
                    arrLog = new ArrayList();
                    arrLog.Add("保存其他参数 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    //调用 
                    if (SaveParameterComplete != null)
                    {
                        // The save event carries only the settings type, not the written values.
                        SaveParameterComplete(SystemEnum.SystemSettingTypeEnum.OtherSystemParameter);
                    }
                }
                else
                {
                    // On failure SaveParameterComplete is not raised and nothing is retried,
                    // unlike the barcode write path below.
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("保存其他参数 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed after logging, so callers only learn about a failed
                // save by not receiving SaveParameterComplete.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 加载机台类型参数
        /// </summary>
        private void InitLoadMachineType()
        {
            // Catches failures that happen while setting up or starting the worker; failures
            // inside DoWork are handled by the inner catch.
            try
            {
                // Group creation runs on a BackgroundWorker so the caller is not blocked;
                // RunWorkerAsync returns at once, so IOPCGroupMachineType may still be unset when
                // this method returns.
                using (BackgroundWorker bg = new BackgroundWorker())
                {
                    // DoWork runs on a thread-pool thread, so the group field is assigned and the
                    // handlers attached off the calling thread.
                    bg.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // The group is looked up by the name "MachineType" on this channel; if
                            // CreateGroup throws, the field keeps its previous value and no
                            // handlers are attached.
                            IOPCGroupMachineType = IOPCServer.CreateGroup(IDeviceChannel, "MachineType", null);
                            // Handlers are attached only after CreateGroup returns, so a
                            // completion that arrives before this line would not reach these
                            // methods.
                            IOPCGroupMachineType.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupMachineType_AsyncWriteComplete);
                            IOPCGroupMachineType.AsyncReadComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncReadCompleteEventHandler(IOPCGroupMachineType_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            // A failed creation is only logged; nothing retries it, so a later
                            // read or write on this group must cope with the field being unset.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                        }
                    };
                    //完成
                    bg.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                        // The worker is disposed when the background work finishes.
                        bg.Dispose();
                    };

                    // Starts DoWork in the background; leaving the using block right after
                    // disposes the worker object while its work may still be running.
                    bg.RunWorkerAsync();
                }

            }
            catch (Exception ex)
            {
                // Catches errors raised while wiring or starting the worker, not those raised in
                // DoWork.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 获取机台类型成功后
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupMachineType_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            // Exceptions from conversion or from a subscriber are caught and only logged.
            try
            {
                // Same validity rule as the other read handlers: non-null, and no item with
                // ResultID false or Quality "bad" in any letter case.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    //写日志
                    arrLog = new ArrayList();
                    arrLog.Add("获取机台类型成功");
                    // The success message is logged before the values are read, so it appears even
                    // if a subscriber later throws.
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    //参数列表
                    Dictionary<int, bool> Params = new Dictionary<int, bool>();

                    //得到所有参数值
                    foreach (Item item in ItemValues)
                    {
                        // Duplicate ClientHandles keep the first value, matching the numeric
                        // handler above.
                        if (!Params.ContainsKey(item.ClientHandle))
                        {
                            // Machine-type items are taken as booleans, not scaled numbers, so
                            // DecimalDigit is not used here.
                            Params.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }

                    //给参数赋值
                    if (getBoolenParameterComplete != null)
                    {
                        // The boolean event is tagged MachineType; the same event is also raised
                        // by the blanking-way and empty-machine handlers with their own tags.
                        getBoolenParameterComplete(SystemEnum.SystemSettingTypeEnum.MachineType, Params);
                    }
                }
                else
                {
                    // On a bad read no event is raised and only this log line records the failure.
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("获取其他参数失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, leaving subscribers without a callback.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 保存机台类型参数 成功
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupMachineType_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            // Any exception in this handler or in a subscriber is caught and logged here.
            try
            {
                // Only ResultID is checked for writes; quality is ignored.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写日志
                    arrLog = new ArrayList();
                    // Logged with the channel name and line number like the other settings
                    // handlers.
                    arrLog.Add("保存机台类型 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    //调用 
                    if (SaveParameterComplete != null)
                    {
                        // Confirms the save with the MachineType tag only.
                        SaveParameterComplete(SystemEnum.SystemSettingTypeEnum.MachineType);
                    }
                }
                else
                {
                    // A failed save is logged and not retried.
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("保存机台类型 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// 加载下料方式参数
        /// </summary>
        private void InitLoadBlankingWay()
        {
            // Catches errors from creating or starting the worker.
            try
            {
                // Same background setup pattern as InitLoadMachineType, so IOPCGroupBlankingWay is
                // only ready once DoWork has run.
                using (BackgroundWorker bg = new BackgroundWorker())
                {
                    // Runs on a worker thread.
                    bg.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // Uses the group named "BlankingWay" on this channel.
                            IOPCGroupBlankingWay = IOPCServer.CreateGroup(IDeviceChannel, "BlankingWay", null);
                            // Write completions for this group are routed to
                            // IOPCGroupBlankingWay_AsyncWriteComplete.
                            IOPCGroupBlankingWay.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupBlankingWay_AsyncWriteComplete);
                            // Read completions for this group are routed to
                            // IOPCGroupBlankingWay_AsyncReadComplete.
                            IOPCGroupBlankingWay.AsyncReadComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncReadCompleteEventHandler(IOPCGroupBlankingWay_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            // Creation failures are logged and leave the field unchanged.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                        }
                    };
                    //完成
                    bg.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                        // Disposes the worker after its work completes.
                        bg.Dispose();
                    };

                    // Returns without waiting for the group to be created.
                    bg.RunWorkerAsync();
                }

            }
            catch (Exception ex)
            {
                // Logs setup failures only.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 获取下料方式成功后
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupBlankingWay_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            // Exceptions are caught below and logged.
            try
            {
                // Uses the same item validity rule as the other read handlers.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    //写日志
                    arrLog = new ArrayList();
                    // Logged to this channel's readme log.
                    arrLog.Add("获取下料方式成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    //参数列表
                    Dictionary<int, bool> Params = new Dictionary<int, bool>();

                    //得到所有参数值
                    foreach (Item item in ItemValues)
                    {
                        // First value wins for repeated ClientHandles.
                        if (!Params.ContainsKey(item.ClientHandle))
                        {
                            // Values are read as booleans.
                            Params.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }

                    //给参数赋值
                    if (getBoolenParameterComplete != null)
                    {
                        // This group's values are reported under the BucketType tag, not a
                        // separately named blanking tag, so subscribers must look for BucketType.
                        getBoolenParameterComplete(SystemEnum.SystemSettingTypeEnum.BucketType, Params);
                    }
                }
                else
                {
                    // Failure is logged and no event is raised.
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("获取下料方式失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 保存下料方式参数 成功
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupBlankingWay_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            // Exceptions are logged below.
            try
            {
                // Success means no item reports ResultID false.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写日志
                    arrLog = new ArrayList();
                    // Logged to this channel's readme log.
                    arrLog.Add("保存下料方式 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    //调用 
                    if (SaveParameterComplete != null)
                    {
                        // Saves are confirmed under BucketType, matching the tag used when this
                        // group is read.
                        SaveParameterComplete(SystemEnum.SystemSettingTypeEnum.BucketType);
                    }
                }
                else
                {
                    // Failure is logged and not retried.
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("保存下料方式 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 加载空桶试机
        /// </summary>
        private void InitLoadEmptyMachine()
        {
            // Catches errors from creating or starting the worker.
            try
            {
                // Same background pattern; IOPCGroupEmptyMachine is only set after the worker
                // runs.
                using (BackgroundWorker bg = new BackgroundWorker())
                {
                    // Runs on a worker thread.
                    bg.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // Uses the group named "EmptyMachine" on this channel.
                            IOPCGroupEmptyMachine = IOPCServer.CreateGroup(IDeviceChannel, "EmptyMachine", null);
                            // Write completions for this group go to
                            // IOPCGroupEmptyMachine_AsyncWriteComplete.
                            IOPCGroupEmptyMachine.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupEmptyMachine_AsyncWriteComplete);
                            // Read completions for this group go to
                            // IOPCGroupEmptyMachine_AsyncReadComplete.
                            IOPCGroupEmptyMachine.AsyncReadComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncReadCompleteEventHandler(IOPCGroupEmptyMachine_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            // Creation failures are logged only.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                        }
                    };
                    //完成
                    bg.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                        // Disposes the worker after its work completes.
                        bg.Dispose();
                    };

                    // Returns before the group exists.
                    bg.RunWorkerAsync();
                }

            }
            catch (Exception ex)
            {
                // Logs setup failures only.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 获取空桶试机成功后
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupEmptyMachine_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            // Exceptions are caught and logged below.
            try
            {
                // Uses the same item validity rule as the other read handlers.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
                {
                    //写日志
                    arrLog = new ArrayList();
                    // Logged to this channel's readme log.
                    arrLog.Add("获取空桶试机成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    //参数列表
                    Dictionary<int, bool> Params = new Dictionary<int, bool>();

                    //得到所有参数值
                    foreach (Item item in ItemValues)
                    {
                        // Keeps the first value for each ClientHandle.
                        if (!Params.ContainsKey(item.ClientHandle))
                        {
                            // Values are read as booleans.
                            Params.Add(item.ClientHandle, item.BooleanValue);
                        }
                    }

                    //给参数赋值
                    if (getBoolenParameterComplete != null)
                    {
                        // Raised with the EmptyMachine tag.
                        getBoolenParameterComplete(SystemEnum.SystemSettingTypeEnum.EmptyMachine, Params);
                    }
                }
                else
                {
                    // A bad read raises no event.
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("获取空桶试机失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// 保存空桶试机参数 成功
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupEmptyMachine_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            // Exceptions are logged below.
            try
            {
                // Success means no item reports ResultID false.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写日志
                    arrLog = new ArrayList();
                    // Logged to this channel's readme log.
                    arrLog.Add("保存空桶试机 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    //调用 
                    if (SaveParameterComplete != null)
                    {
                        // Confirms the save under the EmptyMachine tag.
                        SaveParameterComplete(SystemEnum.SystemSettingTypeEnum.EmptyMachine);
                    }
                }
                else
                {
                    // Failure is logged and not retried.
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("保存空桶试机 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// 加载条码扫描
        /// </summary>
        private void InitLoadBarcodeCodeScanning()
        {
            // Catches errors from creating or starting the worker.
            try
            {
                // Same background pattern; IOPCGroupBarcodeCodeScanning is null or stale until the
                // worker has run.
                using (BackgroundWorker bg = new BackgroundWorker())
                {
                    // Runs on a worker thread.
                    bg.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // Creates the "BarcodeCodeScanning" group. Only a write-complete
                            // handler is attached, because this group is only written, never read,
                            // in this class.
                            IOPCGroupBarcodeCodeScanning = IOPCServer.CreateGroup(IDeviceChannel, "BarcodeCodeScanning", null);
                            IOPCGroupBarcodeCodeScanning.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(IOPCGroupBarcodeCodeScanning_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            // If creation fails, later calls to WirteBarcodeCodeScanning will use
                            // whatever the field held before.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                        }
                    };
                    //完成
                    bg.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                        // Disposes the worker after its work completes.
                        bg.Dispose();
                    };

                    // Returns before the group exists.
                    bg.RunWorkerAsync();
                }

            }
            catch (Exception ex)
            {
                // Logs setup failures only.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 写条码扫描
        /// </summary>
        public void WirteBarcodeCodeScanning(Dictionary<string, int> dicValue)
        {
            // The catch below also sets isBarcodeCodeScanning back to true, so a failure here does
            // not leave writes blocked.
            try
            {
                // Writes go ahead only while isBarcodeCodeScanning is true; otherwise the values
                // are dropped after a log line, with nothing queued for later.
                if (isBarcodeCodeScanning == false)
                {
                    // The message is written to the default readme log, not the channel or
                    // "Barcode" log.
                    arrLog = new ArrayList();
                    arrLog.Add("获写入扫描旗标过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO);
                    return;
                }

                // The write runs on a separate Task so the caller is not blocked; an exception
                // thrown by Write stays on that Task and does not reach the catch below.
                Task t = new Task(() =>
                {
                    // The outcome is reported later through
                    // IOPCGroupBarcodeCodeScanning_AsyncWriteComplete, whose request handle tells
                    // which kind of write this was.
                    IOPCGroupBarcodeCodeScanning.Write(dicValue);
                });
                // Start schedules the task on the thread pool and returns immediately.
                t.Start();
            }
            catch (Exception ex)
            {
                // Sets the gate flag back to true so that a later write is not rejected.
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 写入扫描成功
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void IOPCGroupBarcodeCodeScanning_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            // Any exception, including one from calling ToString on a null requestHandle, goes to
            // the catch below, which also sets the gate flag back to true.
            try
            {
                // Sets the gate flag to true first, before any branch, so both success and failure
                // let the next write through.
                isBarcodeCodeScanning = true;
                int requestKey;
                // If the handle text is not an integer, TryParse leaves requestKey at 0, which
                // falls into the last branch of each if-chain below.
                int.TryParse(requestHandle.ToString(), out requestKey);
                // Success means no item reports ResultID false; quality is not checked.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    //写日志
                    arrLog = new ArrayList();
                    // Barcode messages go to the "Barcode" log, not the channel log.
                    arrLog.Add("写入扫描旗标成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, "Barcode");

                    // The handle is compared with offsets from the group's current TransactionID:
                    // +1 means a bucket-number reset. For example, with TransactionID 100, handle
                    // 101 is a bucket reset.
                    if (requestKey == (IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1))           //桶号复位
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("桶号复位成功  Bucket");
                        // Logged to the "Barcode" log.
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, "Barcode");

                        //桶号复位成功后 
                        if (scanResetBucketNoComplete != null)
                        {
                            // Tells listeners that the bucket number reset finished.
                            scanResetBucketNoComplete();
                        }
                    }
                    else if (requestKey == (IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2))      //扫描完成旗标复位
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("扫描完成旗标复位成功 Scan");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, "Barcode");

                        //扫描完成旗标复位成功后
                        if (scanResetFlagComplete != null)
                        {
                            // Tells listeners that the flag reset finished.
                            scanResetFlagComplete();
                        }
                    }
                    else                                                                                      //写入桶号和扫描完成旗标
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("扫描成功，写入桶号和扫描完成旗标成功 Scan Bucket");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, "Barcode");

                        //写入桶号和扫描完成旗标成功后
                        if (scanWriteComplete != null)
                        {
                            // Tells listeners that the scan result was written.
                            scanWriteComplete();
                        }
                    }
                }
                else
                {
                    // On failure the same kind of write is issued again; WirteBarcodeCodeScanning
                    // is called directly, and since the flag was already set to true above, the
                    // retry is not blocked.
                    arrLog = new ArrayList();
                    arrLog.Add("写入扫描旗标失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.INFO, "Barcode");

                    // A failed bucket reset is retried by writing BucketNo 0 again.
                    if (requestKey == (IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1))           //桶号复位
                    {
                        //重写桶号
                        Dictionary<string, int> dicValue = new Dictionary<string, int>();
                        // Zero is the value written when the bucket number is reset.
                        dicValue.Add("BucketNo", 0);
                        // Each retry's result comes back through this same handler, so retries
                        // continue until one succeeds.
                        WirteBarcodeCodeScanning(dicValue);
                    }
                    else if (requestKey == (IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2))      //扫描完成旗标复位
                    {
                        //重写扫描完成旗标
                        Dictionary<string, int> dicValue = new Dictionary<string, int>();
                        // A failed flag reset is retried by writing BarcodeScanningOK 0.
                        dicValue.Add("BarcodeScanningOK", 0);
                        // The retry uses the same gated write path as any caller.
                        WirteBarcodeCodeScanning(dicValue);
                    }
                    else                                                                                      //写入桶号和扫描完成旗标
                    {
                        //重写桶号和扫描完成旗标
                        Dictionary<string, int> dicValue = new Dictionary<string, int>();
                        // Sets the scan-complete flag to 1 again for the retried combined write.
                        dicValue.Add("BarcodeScanningOK", 1);
                        // The bucket number is rebuilt from the handle, on the assumption that the
                        // handle was TransactionID + 10 + bucket number: with TransactionID 100
                        // and handle 113, BucketNo becomes 113 - 10 - 100 = 3. A requestKey of 0
                        // from a failed parse gives a negative value.
                        dicValue.Add("BucketNo", requestKey - 10 - IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID);
                        // Re-sends both values; its completion comes back through this handler.
                        WirteBarcodeCodeScanning(dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                // Sets the gate flag back to true so one failure does not block later scan writes.
                isBarcodeCodeScanning = true;
                // Logs to the general error log, not the "Barcode" log.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
    }
}
