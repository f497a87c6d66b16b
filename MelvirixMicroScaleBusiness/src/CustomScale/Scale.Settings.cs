/*
 * Links several scale settings to device-driver groups and turns the driver's callbacks into
 * setting-level events. Each InitLoad method creates one named group on the device channel from a
 * BackgroundWorker thread and attaches that group's handlers. The driver then calls the read
 * handlers, which check the result flags, build a dictionary keyed by ClientHandle and raise
 * EGetDoubleParameterComplete or EGetBoolenParameterComplete tagged with a SystemSettingTypeEnum
 * value. The write handlers raise ESaveParameterComplete with only that tag. The blanking-way
 * group also listens for data changes and has a countdown whose elapsed event calls MGetParameter.
 * All handlers share the arrLog field and the LogTypeName log channel.
 */
namespace Melvirix.MicroScale.Business.CustomScale
{
    using DriverServiceEx;
    using SystemSettingTypeEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum.SystemSettingTypeEnum;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

    internal partial class Scale
    {
        #region 气锤振动关时间

        /// <summary>
        /// Read-completion callback for the vibration-close group. It turns every item into a
        /// scaled double and reports the batch under SystemSettingTypeEnum.VibrationClose.
        /// </summary>
        private void ISubGroupVibrationClose_AsyncReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A batch counts as read only when the array is non-null and no item has ResultID
                // false, so one failed item drops the whole batch. An empty array passes, and
                // subscribers then get an empty dictionary.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    // arrLog is a class field shared by every handler, not a local. Each message
                    // replaces it with a new list before it is written.
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动关时间成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    // Keys are the items' ClientHandle values, so subscribers find each setting by
                    // the handle it was registered with.
                    Dictionary<int, double> Result = new Dictionary<int, double>();
                    foreach (var v in ItemValues)
                    {
                        // If two items share a ClientHandle, the first one in the array is kept
                        // and later ones are ignored, so Add never throws here.
                        if (!Result.ContainsKey(v.ClientHandle))
                        {
                            // The raw integer is shifted by DecimalDigit places. For example,
                            // DecimalValue 1234 with DecimalDigit 2 gives 1234 / 10^2 = 12.34, and
                            // DecimalDigit 0 leaves the value unchanged.
                            Result.Add(v.ClientHandle
                                  , v.DecimalValue / Math.Pow(10, v.DecimalDigit));
                        }
                    }
                    // With no subscribers the event is null and the converted values are discarded
                    // after logging.
                    if (EGetDoubleParameterComplete != null)
                    {
                        EGetDoubleParameterComplete(SystemSettingTypeEnum.VibrationClose, Result);
                    }
                }
                else
                {
                    // The failure path only writes a debug log and raises no event, so subscribers
                    // waiting for this setting are not told the read failed.
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动关时间失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from logging, conversion or a subscriber's handler are written to the
                // error log and not rethrown to the driver that invoked the callback.
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 计量超时方法
        /// <summary>
        /// 子线程初期化，加载计量超时参数分组对象
        /// </summary>
        private void InitLoadMeasuringTimeout()
        {
            // The group is created on the worker's thread, so this method returns before
            // ISubGroupMeasuringTimeout is assigned. Code that reads or writes the group right
            // after calling it can still see the previous value of the field.
            try
            {
                // Leaving the using block disposes the worker immediately after RunWorkerAsync has
                // queued DoWork. The group setup does not depend on the worker after that point.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The handlers are attached right after the group is created and
                            // inside the same try. A read or write issued on the group before this
                            // finishes has no handler to report its completion.
                            ISubGroupMeasuringTimeout = this.ISubServer.CreateGroup(this.IDeviceChannel, "MeasuringTimeout");//创建分组
                            ISubGroupMeasuringTimeout.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupMeasuringTimeout_AsyncWriteComplete);
                            ISubGroupMeasuringTimeout.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupMeasuringTimeout_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            // If creation or subscription throws, the error is only logged. The
                            // group field keeps whatever it held before, and nothing tells the
                            // caller that initialization failed.
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };

                    // The completion handler is empty, so nothing signals when the group is ready.
                    worker.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    // Starts DoWork on a thread-pool thread. Everything above only registers
                    // handlers and does no work until this call.
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// 异步读取完成事件
        /// </summary>
        /// <param name="ItemValues">读取项列表</param>
        private void ISubGroupMeasuringTimeout_AsyncReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            // Read-completion callback for the measuring-timeout group. It uses the same
            // all-items-succeeded rule and decimal scaling as the vibration-close handler.
            try
            {
                // A null array or any item with ResultID false sends control to the failure log,
                // and no values are reported.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量超时时间成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    Dictionary<int, double> Result = new Dictionary<int, double>();
                    foreach (var v in ItemValues)
                    {
                        // The first item for a given ClientHandle wins. Duplicates later in the
                        // array are ignored.
                        if (!Result.ContainsKey(v.ClientHandle))
                        {
                            // Scaled the same way: DecimalValue divided by 10 to the power
                            // DecimalDigit, so 500 with 1 digit becomes 50.0.
                            Result.Add(v.ClientHandle
                                  , v.DecimalValue / Math.Pow(10, v.DecimalDigit));
                        }
                    }
                    if (EGetDoubleParameterComplete != null)
                    {
                        // Values are tagged MeasuringTimeout, which is how a subscriber of the
                        // shared double event tells them apart from the other groups' readings.
                        EGetDoubleParameterComplete(SystemSettingTypeEnum.MeasuringTimeout, Result);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量超时时间失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 异步写入完成事件
        /// </summary>
        /// <param name="ItemValues">写入项列表</param>
        private void ISubGroupMeasuringTimeout_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            // Write-completion callback for the measuring-timeout group. It reports success only
            // as a setting type, without echoing the written values back.
            try
            {
                // A write succeeds only if every returned item has ResultID true. An empty
                // non-null array also counts as success.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存计量超时时间 成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    if (ESaveParameterComplete != null)
                    {
                        // Subscribers get the MeasuringTimeout tag alone, so confirming which
                        // values were saved is left to them.
                        ESaveParameterComplete(SystemSettingTypeEnum.MeasuringTimeout);
                    }
                }
                else
                {
                    // A failed or partial write is only logged, and ESaveParameterComplete is not
                    // raised.
                    arrLog = new ArrayList();
                    arrLog.Add("保存计量超时时间 失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region 其他参数方法
        /// <summary>
        /// 子线程初期化，加载其他参数分组对象
        /// </summary>
        private void InitLoadOtherSystemParameter()
        {
            // Same background pattern as the measuring-timeout setup: the group field is set only
            // after the worker runs.
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The group name string is passed straight to CreateGroup, and its two
                            // handlers are wired before any read or write is issued on it.
                            ISubGroupOtherSystemParameter = this.ISubServer.CreateGroup(this.IDeviceChannel, "OtherSystemParameter");//创建分组
                            ISubGroupOtherSystemParameter.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupOtherSystemParameter_AsyncWriteComplete);
                            ISubGroupOtherSystemParameter.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupOtherSystemParameter_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            // A creation failure is only logged, leaving
                            // ISubGroupOtherSystemParameter at its earlier value.
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };

                    worker.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    // Queues the setup onto a thread-pool thread and returns at once.
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// 异步读取完成事件
        /// </summary>
        /// <param name="ItemValues">读取项列表</param>
        private void ISubGroupOtherSystemParameter_AsyncReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Read success again requires a non-null array with no failed item. One bad item
                // suppresses the whole OtherSystemParameter report.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取其他参数成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    Dictionary<int, double> Result = new Dictionary<int, double>();
                    foreach (var v in ItemValues)
                    {
                        if (!Result.ContainsKey(v.ClientHandle))
                        {
                            // Numeric values are decimal-scaled, for example 75 with 1 digit
                            // becomes 7.5, and are keyed by ClientHandle with the first duplicate
                            // kept.
                            Result.Add(v.ClientHandle
                                  , v.DecimalValue / Math.Pow(10, v.DecimalDigit));
                        }
                    }
                    if (EGetDoubleParameterComplete != null)
                    {
                        // Reported through the double event, tagged OtherSystemParameter.
                        EGetDoubleParameterComplete(SystemSettingTypeEnum.OtherSystemParameter, Result);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取其他参数失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 异步写入完成事件
        /// </summary>
        /// <param name="ItemValues">写入项列表</param>
        private void ISubGroupOtherSystemParameter_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Every item must report ResultID true before the save is announced.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存其他参数 成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    if (ESaveParameterComplete != null)
                    {
                        // Only the OtherSystemParameter tag is passed. A failed write goes to the
                        // else branch and is merely logged.
                        ESaveParameterComplete(SystemSettingTypeEnum.OtherSystemParameter);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存其他参数 失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region 机台类型方法
        /// <summary>
        /// 子线程初期化，加载机台类型参数分组对象
        /// </summary>
        private void InitLoadMachineType()
        {
            // Creates the machine-type group off the calling thread. It is usable only after
            // DoWork has run.
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Read and write completions for this group go to the machine-type
                            // handlers below.
                            ISubGroupMachineType = this.ISubServer.CreateGroup(this.IDeviceChannel, "MachineType");//创建分组
                            ISubGroupMachineType.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupMachineType_AsyncWriteComplete);
                            ISubGroupMachineType.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupMachineType_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            // Errors while creating the group are logged and swallowed.
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };

                    worker.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// 异步读取完成事件
        /// </summary>
        /// <param name="ItemValues">读取项列表</param>
        private void ISubGroupMachineType_AsyncReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The same success rule applies: a non-null array and no item with ResultID false.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取机台类型成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    // Unlike the numeric groups, this group reports switch states, so the
                    // dictionary holds booleans.
                    Dictionary<int, bool> Result = new Dictionary<int, bool>();
                    foreach (var v in ItemValues)
                    {
                        if (!Result.ContainsKey(v.ClientHandle))
                        {
                            // BooleanValue is used as is, with no DecimalDigit scaling. A repeated
                            // ClientHandle keeps its first value.
                            Result.Add(v.ClientHandle, v.BooleanValue);
                        }
                    }
                    if (EGetBoolenParameterComplete != null)
                    {
                        // Raised through the boolean event with the MachineType tag.
                        EGetBoolenParameterComplete(SystemSettingTypeEnum.MachineType, Result);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取其他参数失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 异步写入完成事件
        /// </summary>
        /// <param name="ItemValues">写入项列表</param>
        private void ISubGroupMachineType_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The machine-type save is announced only when every written item succeeded.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存机台类型 成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    if (ESaveParameterComplete != null)
                    {
                        // Subscribers receive only the MachineType tag.
                        ESaveParameterComplete(SystemSettingTypeEnum.MachineType);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存机台类型 失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 下料方式方法
        /// <summary>
        /// 子线程初期化，加载下料方式参数分组对象
        /// </summary>
        private void InitLoadBlankingWay()
        {
            // Besides the group, this setup also creates the countdown used to detect a read that
            // never completes. Both exist only after the worker has run.
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Blanking-way is the one group here that also subscribes to
                            // DataChanged, so values reach subscribers both from explicit reads
                            // and from change notifications.
                            ISubGroupBlankingWay = this.ISubServer.CreateGroup(this.IDeviceChannel, "BlankingWay");//创建分组
                            ISubGroupBlankingWay.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupBlankingWay_DataChanged);
                            ISubGroupBlankingWay.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupBlankingWay_AsyncWriteComplete);
                            ISubGroupBlankingWay.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupBlankingWay_AsyncReadComplete);

                            // The countdown is built with 10 and its elapsed event is routed to
                            // DountdownBlankingWay_TimeElapsedComplete. It is created only if
                            // CreateGroup and the subscriptions above did not throw.
                            DountdownBlankingWay = new Dountdown(10);
                            DountdownBlankingWay.TimeElapsedComplete += new DriverServiceEx.ReceiveEvent.DountdownEventArgs(DountdownBlankingWay_TimeElapsedComplete);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };

                    worker.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// 异步读取完成事件
        /// </summary>
        /// <param name="ItemValues">读取项列表</param>
        private void ISubGroupBlankingWay_AsyncReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The countdown is stopped before the result is checked. A read that returns, even
                // with failed items, therefore does not also go down the timeout path.
                DountdownBlankingWay.Stop();

                // After stopping the countdown, a failed batch is only logged, so no further read
                // follows from this handler.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取下料方式成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    Dictionary<int, bool> Result = new Dictionary<int, bool>();
                    foreach (var v in ItemValues)
                    {
                        if (!Result.ContainsKey(v.ClientHandle))
                        {
                            // Boolean values are keyed by ClientHandle, and the first item wins on
                            // a duplicate.
                            Result.Add(v.ClientHandle, v.BooleanValue);
                        }
                    }
                    if (EGetBoolenParameterComplete != null)
                    {
                        // Blanking-way results are published under
                        // SystemSettingTypeEnum.BucketType, so subscribers must listen for that
                        // tag, not a blanking-way one.
                        EGetBoolenParameterComplete(SystemSettingTypeEnum.BucketType, Result);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取下料方式失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 异步写入完成事件
        /// </summary>
        /// <param name="ItemValues">写入项列表</param>
        private void ISubGroupBlankingWay_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The save is announced only if every written item reports success.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存下料方式 成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    if (ESaveParameterComplete != null)
                    {
                        // The save notice also uses the BucketType tag, matching the read and
                        // data-change reports for this group.
                        ESaveParameterComplete(SystemSettingTypeEnum.BucketType);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存下料方式 失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 读取超时事件
        /// </summary>
        void DountdownBlankingWay_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // The handler acts only when exactly one argument arrives. A null array or any
                // other count does nothing and writes no log.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 1)
                {
                    // The single argument is turned into a string and parsed as an int. A value
                    // that is not an integer string throws a FormatException, which the catch
                    // below logs.
                    int BlankingWayint = int.Parse(ActionEventArgs[0].ToString());
                    arrLog = new ArrayList();
                    arrLog.Add("获取下料方式失败,超时");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    // The parsed number is cast to SystemSettingTypeEnum without a range check and
                    // handed to MGetParameter after the timeout is logged.
                    MGetParameter((SystemSettingTypeEnum)BlankingWayint);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 获取下料方式
        /// </summary>
        private void ISubGroupBlankingWay_DataChanged(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Unlike the read handlers, a change batch is not rejected when some items fail.
                // Failed items are skipped and the rest are reported, while a null array reports
                // nothing.
                if (ItemValues != null)
                {
                    Dictionary<int, bool> Result = new Dictionary<int, bool>();
                    foreach (var v in ItemValues)
                    {
                        // Items with ResultID false are left out, so if every item failed,
                        // subscribers receive an empty dictionary.
                        if (!v.ResultID)
                        {
                            continue;
                        }
                        // There is no ContainsKey guard here. Two successful items with the same
                        // ClientHandle make Add throw, the catch logs it, and no event is raised
                        // for that batch.
                        Result.Add(v.ClientHandle, v.BooleanValue);
                    }
                    if (EGetBoolenParameterComplete != null)
                    {
                        // Tagged BucketType like the read result, so subscribers cannot tell a
                        // pushed change from a completed read.
                        EGetBoolenParameterComplete(SystemSettingTypeEnum.BucketType, Result);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region 空桶试机方法

        /// <summary>
        /// 子线程初期化，加载空桶试机参数分组对象
        /// </summary>
        private void InitLoadEmptyMachine()
        {
            // Sets up the empty-machine group on a background thread. The field is assigned only
            // after DoWork runs.
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The group gets both completion handlers, and the subscription
                            // happens before any request can be issued on it.
                            ISubGroupEmptyMachine = this.ISubServer.CreateGroup(this.IDeviceChannel, "EmptyMachine");//创建分组
                            ISubGroupEmptyMachine.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupEmptyMachine_AsyncWriteComplete);
                            ISubGroupEmptyMachine.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupEmptyMachine_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            // Failures while creating the group are logged only.
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };

                    worker.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// 异步读取完成事件
        /// </summary>
        /// <param name="ItemValues">读取项列表</param>
        private void ISubGroupEmptyMachine_AsyncReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The whole batch must succeed for any empty-machine value to be reported.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取空桶试机成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    Dictionary<int, bool> Result = new Dictionary<int, bool>();
                    foreach (var v in ItemValues)
                    {
                        if (!Result.ContainsKey(v.ClientHandle))
                        {
                            // Switch states are stored unscaled. A repeated ClientHandle keeps its
                            // first value.
                            Result.Add(v.ClientHandle, v.BooleanValue);
                        }
                    }
                    if (EGetBoolenParameterComplete != null)
                    {
                        // Raised through the boolean event with the EmptyMachine tag.
                        EGetBoolenParameterComplete(SystemSettingTypeEnum.EmptyMachine, Result);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取空桶试机失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 异步写入完成事件
        /// </summary>
        /// <param name="ItemValues">写入项列表</param>
        private void ISubGroupEmptyMachine_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Requires every written item to succeed before announcing the save.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存空桶试机 成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);

                    if (ESaveParameterComplete != null)
                    {
                        // Only the EmptyMachine tag is sent to ESaveParameterComplete.
                        ESaveParameterComplete(SystemSettingTypeEnum.EmptyMachine);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存空桶试机 失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region PC报警方法

        /// <summary>
        /// 子线程初期化，加载PC报警参数分组对象
        /// </summary>
        private void InitLoadPCAlarm()
        {
            // Creates the PC-alarm group on a worker thread, following the same asynchronous
            // pattern as the other setups.
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Only write completion is subscribed for this group, so no read
                            // handler reports alarm values through the parameter events.
                            ISubGroupPCAlarm = this.ISubServer.CreateGroup(this.IDeviceChannel, "PCAlarm");//创建分组
                            ISubGroupPCAlarm.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupPCAlarm_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            // Errors while creating the group are logged, and ISubGroupPCAlarm
                            // keeps its previous value.
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };

                    worker.RunWorkerCompleted += (send, args) =>
                    {
                    };

                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 写入PC报警，异步写入
        /// </summary>
        public void MPCAlarmWrite(bool value)
        {
            try
            {
                // isPCAlarm false is read as a write already in progress. The call is logged and
                // dropped, not queued, so that value is lost.
                if (!isPCAlarm) //如果正在写入
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入报警值过程中........");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                    return;
                }
                else
                {
                    // The start message is logged inside a Task, so the caller returns without
                    // waiting for the logging.
                    Task task = new Task(() =>
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("写入报警值开始........");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Debugging, LogTypeName);
                    });
                    // Start schedules the task on the default task scheduler. Exceptions thrown
                    // inside the task do not reach the catch below.
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                // On an exception the flag is set back to true, so later calls are not turned away
                // by the in-progress check.
                isPCAlarm = true;
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion
    }
}
