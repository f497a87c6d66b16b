/*
 * Connects one scale channel's device groups on ISubServer to the rest of the program. Three read
 * groups (measuring state, alarm, PC control) turn each DataChanged batch into a
 * ClientHandle-to-bool dictionary and raise it through RealTimeValue under a category key. Three
 * write paths (next-measuring flag, manual signal, boolean settings) send values with AsyncWrite,
 * and the first two pack extra meaning into the request handle so their completion handlers know
 * what to report or retry. The next-measuring and manual paths are gated by isNextMeasuringFlag
 * and isManualMeasuringSignal, which their completion, timeout and catch paths set back to true.
 * The empty-bucket recheck runs a PLC request/receive handshake: request seen, a short countdown,
 * ReceiveON, the scaleCheckRecordData event, then GetRequestOFF and ReceiveOFF.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;

namespace CustomScale.Business.CustomScale
{
    public partial class VanScale
    {
        #region  地磅测量状态标志
        /// <summary>
        /// 加载地磅 测量状态标志 ，获取地磅  Measuring 测量状态标志
        /// </summary>
        private void InitLoadSubMeasuringFlag()
        {
            try
            {
                // The using block ends as soon as RunWorkerAsync queues the work, and DoWork then
                // runs on its own thread. So ISubGroupMeasuringFlag is assigned some time after
                // this method returns, and callers cannot rely on it being set on return.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The group name selects the point set on IDeviceChannel. The handler
                            // is attached only after CreateGroup returns a group.
                            ISubGroupMeasuringFlag = ISubServer.CreateGroup(IDeviceChannel, "MeasurementState");
                            ISubGroupMeasuringFlag.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupMeasuringFlag_DataChanged);
                        }
                        catch (System.Exception ex)
                        {
                            // If CreateGroup or the subscription fails, the error is only logged.
                            // ISubGroupMeasuringFlag stays unset, no handler is attached, and
                            // nothing is reported back to the caller.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
                        }
                    };
                    // The completion handler is empty, so nothing signals when the group is ready.
                    worker.RunWorkerCompleted += (send, args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (System.Exception ex)
            {
                // This outer catch only sees failures in building or starting the worker; errors
                // inside DoWork go to the inner catch.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        /// <summary>
        /// 测量状态实时数据写入复合
        /// </summary>
        /// <param name="ItemValues">测量状态集合</param>
        /// <param name="requestHandle">事物ID:对应为 ISubGroupMeasuringFlag.DeviceGroup.TransactionID</param>
        private void ISubGroupMeasuringFlag_DataChanged(Item[] ItemValues, object requestHandle)
		{
			try
			{
				// A null batch raises nothing. An empty array still raises RealTimeValue, with an
				// empty dictionary.
				if (ItemValues != null)
				{
					// A fresh dictionary is built for each batch, mapping each point's
					// ClientHandle to its boolean reading.
					Dictionary<int, bool> dicRealTimeValue = new Dictionary<int, bool>();
					
					foreach (Item ItemValue in ItemValues)
					{
						// Items whose ResultID is false are left out rather than reported as
						// false. A missing key therefore means that point had no valid value in
						// this batch.
						if (ItemValue.ResultID)
						{
							// Add throws if the same ClientHandle appears twice in one batch. The
							// catch below logs it, and RealTimeValue is not raised for that batch.
							dicRealTimeValue.Add(ItemValue.ClientHandle, ItemValue.BooleanValue);
						}
					}
					
                    if (RealTimeValue != null)
                    {
                        // The first argument is the category key. The alarm and control handlers
                        // send the same dictionary shape under "Alarm" and "Handshake", so a
                        // single RealTimeValue listener tells the three apart only by this string.
                        RealTimeValue("Measurement", dicRealTimeValue);
                    }
				}
				
			}
			catch (System.Exception ex)
			{
				Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
			}
		}
        #endregion

        #region  地磅故障灯状态
        /// <summary>
        ///  加载地磅 设备故障 标志，获取地磅 Alarm 设备故障状态标志
        /// </summary>
        private void InitLoadSubAlarm()
        {
            try
            {
                // This uses the same deferred creation as InitLoadSubMeasuringFlag, so
                // ISubGroupAlarm is set only after the worker has run.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Only the group name and the attached handler differ from the
                            // measuring-state setup.
                            ISubGroupAlarm = ISubServer.CreateGroup(IDeviceChannel, "Alarm");
                            ISubGroupAlarm.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupAlarm_DataChanged);
                        }
                        catch (System.Exception ex)
                        {
                            // A failure leaves ISubGroupAlarm unset and is only logged.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }
        

        /// <summary>
        ///  设备故障 故障灯状态 实时数据写入服务
        /// </summary>
        /// <param name="ItemValues">设备故障状态集合</param>
        /// <param name="requestHandle">事物ID:对应为 ISubGroupMeasuringFlag.DeviceGroup.TransactionID</param>
        private void ISubGroupAlarm_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    Dictionary<int, bool> dicRealTimeValue = new Dictionary<int, bool>();

                    foreach (Item ItemValue in ItemValues)
                    {
                        // Filtering works as in the measuring handler: failed reads are dropped,
                        // and a repeated ClientHandle ends in the catch with nothing raised.
                        if (ItemValue.ResultID)
                        {
                            dicRealTimeValue.Add(ItemValue.ClientHandle, ItemValue.BooleanValue);
                        }
                    }

                    if (RealTimeValue != null)
                    {
                        // Listeners receive alarm states under the key "Alarm".
                        RealTimeValue("Alarm", dicRealTimeValue);
                    }
                }

            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }
        #endregion

        #region  地磅控制点状态
        /// <summary>
        ///  加载地磅 设备控制点 标志
        /// </summary>
        private void InitLoadSubControlPoint()
        {
            try
            {
                // Group creation is deferred to a worker here as well, so ISubGroupControlPoint
                // may still be null right after this method returns.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The group is named "PCControl", but its handler reports under the
                            // key "Handshake", not under the group name.
                            ISubGroupControlPoint = ISubServer.CreateGroup(IDeviceChannel, "PCControl");
                            ISubGroupControlPoint.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupControlPoint_DataChanged);
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        /// <summary>
        /// 设备控制点故障 实时数据写入服务
        /// </summary>
        /// <param name="ItemValues">设备控制点状态集合</param>
        /// <param name="requestHandle">事物ID:对应为 ISubGroupMeasuringFlag.DeviceGroup.TransactionID</param>
        private void ISubGroupControlPoint_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    Dictionary<int, bool> dicRealTimeValue = new Dictionary<int, bool>();

                    foreach (Item ItemValue in ItemValues)
                    {
                        // Only items whose ResultID is true are reported; a duplicate ClientHandle
                        // throws and is logged, and the event is skipped for that batch.
                        if (ItemValue.ResultID)
                        {
                            dicRealTimeValue.Add(ItemValue.ClientHandle, ItemValue.BooleanValue);
                        }
                    }

                    if (RealTimeValue != null)
                    {
                        // Listeners receive control-point states under the key "Handshake".
                        RealTimeValue("Handshake", dicRealTimeValue);
                    }
                }

            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }
        #endregion

        #region  下一次计量旗标
        /// <summary>
        ///  使用OPC 异步写操作，写PC 下一次计量旗标
        /// </summary>
        private void InitLoadSubNextMeasuringFlag()
        {
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // This group is only written. It subscribes to AsyncWriteComplete
                            // instead of DataChanged.
                            ISubGroupNextMeasuringFlag = ISubServer.CreateGroup(IDeviceChannel, "AutoNextMeasuring");
                            ISubGroupNextMeasuringFlag.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupNextMeasuringFlag_AsyncWriteComplete);
                            // The countdown acts as the write timeout. NextMeasuringFlagWrite
                            // starts it with the flag, AsyncWriteComplete stops it, and if it
                            // elapses first DountdownNextMeasuringFlag_TimeElapsedComplete issues
                            // the write again.
                            DountdownNextMeasuringFlag = new Dountdown(90);
                            DountdownNextMeasuringFlag.TimeElapsedComplete += new DriverServiceEx.ReceiveEvent.DountdownEventArgs(DountdownNextMeasuringFlag_TimeElapsedComplete);
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }


        /// <summary>
        /// 添加线程 计时开始 触发写操作
        /// </summary>
        /// <param name="MeasuringFlag">下一次计量旗标枚举</param>
        public void NextMeasuringFlagWrite(SystemEnum.NextMeasuringEnum MeasuringFlag)
        {
            try
            {
                // isNextMeasuringFlag works as a gate. While it is false, a call only logs and
                // returns, so the request is dropped, not queued. The completion handler, the
                // timeout handler and the outer catch below set it back to true.
                if (isNextMeasuringFlag == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入下一次计量旗标过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);//记录日志
                    return;
                }

                // The write is issued on a background worker, so this method returns before
                // AsyncWrite is called.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Only the item whose ClientHandle equals the enum's int value is
                            // sent, carrying whatever Value it already holds; this method does not
                            // set it. The request handle is TransactionID plus the flag. For
                            // example, TransactionID 100 and flag 3 give 103, which the completion
                            // handler turns back into 3.
                            ISubGroupNextMeasuringFlag.AsyncWrite(ISubGroupNextMeasuringFlag.DeviceGroup.ListItems.Where(v => v.ClientHandle == (int)MeasuringFlag).ToArray(), ISubGroupNextMeasuringFlag.DeviceGroup.TransactionID + (int)MeasuringFlag);
                            arrLog = new ArrayList();
                            arrLog.Add("开始写入 PC 下一次计量旗标 TRUE");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);
                            // The flag is boxed into the countdown's argument array so the timeout
                            // handler can rewrite the same flag. The countdown starts after
                            // AsyncWrite has been issued.
                            DountdownNextMeasuringFlag.Start(new object[] { (int)MeasuringFlag });
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {


                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (System.Exception ex)
            {
                // Reached only for errors outside the worker. Reopening the gate keeps later calls
                // from being refused.
                isNextMeasuringFlag = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }


        /// <summary>
        /// OPC 异步写操作，写PC 下一次计量旗标
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupNextMeasuringFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The countdown is stopped first so the timeout handler does not also retry this
                // write.
                DountdownNextMeasuringFlag.Stop();
                // The gate is reopened on every completion, successful or not, before any retry
                // call below checks it.
                isNextMeasuringFlag = true;
                int n = 0;
                // requestHandle carries TransactionID + flag from NextMeasuringFlagWrite. If it
                // does not parse, n stays 0.
                int.TryParse(requestHandle.ToString(), out n);

                // A write counts as successful when no item reports ResultID false. An empty array
                // therefore counts as success, while a null array goes to the retry branch.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);
                    if (NextMeasurementFlagComplete != null)
                    {
                        // NextMeasurementFlagComplete is raised only on the success branch, with
                        // no arguments, so listeners are not told which flag was written.
                        NextMeasurementFlagComplete();
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);
                    // This undoes the handle encoding (103 − 100 = 3 in the example above) and
                    // calls the public write again. A write that keeps failing is therefore
                    // retried on every completion.
                    NextMeasuringFlagWrite((SystemEnum.NextMeasuringEnum)(n - ISubGroupNextMeasuringFlag.DeviceGroup.TransactionID));//重新写入
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        /// <summary>
        /// 下一次计量旗标写入 倒计时完成触发事件
        /// </summary>
        /// <param name="ActionEventArgs">传入参数：下一次计量旗标枚举，List 索引0</param>
        private void DountdownNextMeasuringFlag_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Only a one-element argument array, as built in NextMeasuringFlagWrite, is acted
                // on; any other shape is ignored.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 1)
                {
                    // int.Parse throws on a non-numeric argument. The catch logs it, and no retry
                    // happens.
                    int MeasuringFlag = int.Parse(ActionEventArgs[0].ToString());
                    // The gate is reopened before the retry so NextMeasuringFlagWrite does not
                    // return early at its first check.
                    isNextMeasuringFlag = true;
                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入失败,超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);
                    // The same flag is written again. A fresh countdown starts with it, so
                    // timeouts repeat until a completion arrives.
                    NextMeasuringFlagWrite((SystemEnum.NextMeasuringEnum)MeasuringFlag);//重新写入
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }
        #endregion

        #region  PC 写手动配方（手动模式）
        /// <summary>
        /// 使用OPC 异步写操作，写PC 手动配方信号
        /// </summary>
        private void InitLoadManualMeasuringSignal()
        {
            try
            {
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Group creation is deferred to a worker as in the other Init methods.
                            // ISubGroupManualMeasuringSignal is null until it runs.
                            ISubGroupManualMeasuringSignal = ISubServer.CreateGroup(IDeviceChannel, "ManualMeasuringSignal");
                            // Only the write completion is subscribed; this group's values are
                            // never read here.
                            ISubGroupManualMeasuringSignal.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupManualMeasuringSignal_AsyncWriteComplete);
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
                        }
                    };
                    worker.RunWorkerCompleted += (send, args) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        /// <summary>
        ///  写PC 手动配方信号
        /// </summary>
        /// <param name="value">写入的OPC 值</param>
        /// <param name="ManualMeasuringSignal">写</param>
        public void ManualMeasuringSignalWrite(bool value, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                // isManualMeasuringSignal gates writes in the same way as the next-measuring flag.
                // It is reset to true by the completion handler and by the outer catch.
                if (isManualMeasuringSignal == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获写入手动信号过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);//记录日志
                    return;
                }

                // Unlike the other write paths, this one uses a Task. The task is started and not
                // awaited, so the method returns before the write is issued.
                Task task = new Task(() =>
                {
                    try
                    {
                        // First throws if no item has the requested ClientHandle. The exception is
                        // logged inside the task, and no write is issued. The value is stored on
                        // the group's shared item as the string "1" or "0" before it is sent.
                        ISubGroupManualMeasuringSignal.DeviceGroup.ListItems.First(v => v.ClientHandle == (int)ManualMeasuringSignal).Value = value ? "1" : "0";
                        // The handle passed is TransactionID for true and TransactionID + 1 for false.
                        // The completion handler treats TransactionID as the true case.
                        ISubGroupManualMeasuringSignal.AsyncWrite(ISubGroupManualMeasuringSignal.DeviceGroup.ListItems.Where(v => v.ClientHandle == (int)ManualMeasuringSignal).ToArray(), value ? ISubGroupManualMeasuringSignal.DeviceGroup.TransactionID : ISubGroupManualMeasuringSignal.DeviceGroup.TransactionID + 1);
                    }
                    catch (System.Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);
                    }
                });
                task.Start();
            }
            catch (System.Exception ex)
            {
                // Only failures in creating or starting the task land here. The gate is reopened
                // so later calls still go through.
                isManualMeasuringSignal = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        /// <summary>
        /// PC 写入 手动配方旗标  异步操作 完成事件
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupManualMeasuringSignal_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The gate is reopened on every completion, so a retry call made below is not
                // refused.
                isManualMeasuringSignal = true;
                int n = 0;
                // n is compared to TransactionID further down. A handle that does not parse leaves
                // n at 0, which then falls into the false case.
                int.TryParse(requestHandle.ToString(), out n);

                // This uses the same success test as the next-measuring handler: a null array
                // fails, and an empty array succeeds.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    // An n equal to TransactionID marks a write of true, and any other n is
                    // reported as false. With TransactionID 50, a true write sends handle 50 and
                    // is reported true; a false write sends 51 and is reported false.
                    if (n == ISubGroupManualMeasuringSignal.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入手动成功信号 True 成功，开始3倒计时");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);

                        // The event needs an item to name the signal, so an empty successful batch
                        // raises nothing.
                        if (ItemValues.Count() > 0)
                        {
                            if (ManualMeasuringSignalWriteComplete != null)
                            {
                                // The signal is identified by the first item's ClientHandle, cast
                                // back to the enum. Each call writes a single item.
                                ManualMeasuringSignalWriteComplete(true, (SystemEnum.ManualMeasuringSignal)ItemValues[0].ClientHandle);
                            }
                        }
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入手动成功信号 False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);
                        if (ItemValues.Count() > 0)
                        {
                            if (ManualMeasuringSignalWriteComplete != null)
                            {
                                ManualMeasuringSignalWriteComplete(false, (SystemEnum.ManualMeasuringSignal)ItemValues[0].ClientHandle);
                            }
                        }
                    }

                }
                else
                {
                    // A null or empty failed batch is dropped without a retry, because there is no
                    // item to name the signal. Otherwise the same value is written again through
                    // the public method.
                    if (ItemValues != null && ItemValues.Count() > 0)
                    {
                        if (n == ISubGroupManualMeasuringSignal.DeviceGroup.TransactionID)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 写入手动配方写入成功信号 True 失败");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog, IDeviceChannel.Name);
                            // Retrying through ManualMeasuringSignalWrite sets the item's Value to
                            // "1" again and reissues the write with handle TransactionID.
                            ManualMeasuringSignalWrite(true, (SystemEnum.ManualMeasuringSignal)ItemValues[0].ClientHandle);
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 写入手动配方写入成功信号 False 失败");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog, IDeviceChannel.Name);
                            // The false case is retried with handle TransactionID + 1 and Value
                            // "0".
                            ManualMeasuringSignalWrite(false, (SystemEnum.ManualMeasuringSignal)ItemValues[0].ClientHandle);
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }
        #endregion

        #region 空桶复秤查询数据

        /// <summary>
        /// 加载PLC 与 PC 请求/响应
        /// </summary>
        private void InitLoadOPCEmptyBucketCheckScale()
        {
            try
            {
                // Unlike the other Init methods, this runs synchronously, so the handshake object
                // and its countdown exist as soon as it returns. All five handshake events and the
                // countdown are wired here.
                IPLCRepuestHandshakeEmptyBucketCheckScale = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, "PCHandShakeEmptyBucketCheckScale");
                IPLCRepuestHandshakeEmptyBucketCheckScale.DeviceActionComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeEmptyBucketCheckScale_DeviceActionComplete);
                IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveOFFComplete);
                IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveONComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveONComplete);
                IPLCRepuestHandshakeEmptyBucketCheckScale.RequestOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeEmptyBucketCheckScale_RequestOFFComplete);
                IPLCRepuestHandshakeEmptyBucketCheckScale.StartOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeEmptyBucketCheckScale_StartOFFComplete);
                // The countdown delays the PC's ON answer to the PLC request. The log text in the
                // request handler calls this 2S.
                DountdownEmptyBucketCheckScale = new Dountdown(2);
                DountdownEmptyBucketCheckScale.TimeElapsedComplete += new DriverServiceEx.ReceiveEvent.DountdownEventArgs(DountdownEmptyBucketCheckScale_TimeElapsedComplete);
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        /// <summary>
        /// This is the start of the handshake, raised when the PLC request is seen (the log text
        /// says both handshake points are ON). The PC does not answer here; it starts the
        /// countdown, and ReceiveON is sent when that countdown elapses.
        /// </summary>
        private void  IPLCRepuestHandshakeEmptyBucketCheckScale_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 空桶复秤数据上报交握点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 空桶复秤数据上报交握 TRUE,倒计时 2S");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);
                // An empty argument array is passed because the elapsed handler for this countdown
                // reads no arguments.
                DountdownEmptyBucketCheckScale.Start(new object[0]);

            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        private void DountdownEmptyBucketCheckScale_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("倒计时2s完成，开始写入PC 空桶复秤数据上报交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);
                // This answers the PLC request by setting the PC receive point ON.
                // ReceiveONComplete follows once that write finishes.
                IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveON();
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        /// <summary>
        /// This handler is subscribed in InitLoadOPCEmptyBucketCheckScale but does nothing.
        /// </summary>
        private void IPLCRepuestHandshakeEmptyBucketCheckScale_StartOFFComplete(object ActionEventArgs)
        {
            
        }

        /// <summary>
        /// When the PLC request goes OFF, the PC receive point is set OFF as well.
        /// ReceiveOFFComplete then closes the handshake.
        /// </summary>
        private void IPLCRepuestHandshakeEmptyBucketCheckScale_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 空桶复秤数据上报 Requst OFF Complete,开始写入PC 空桶复秤数据上报OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);

                IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveOFF();

            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        /// <summary>
        /// Once the receive point is ON, scaleCheckRecordData is raised with no arguments. Nothing
        /// in this handler turns the point OFF again.
        /// </summary>
        private void IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 空桶复秤数据上报交握信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);
               if (scaleCheckRecordData != null)
                {
                    scaleCheckRecordData();
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        /// <summary>
        /// This is the last step of the handshake and only logs.
        /// </summary>
        private void IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 空桶复秤数据上报交握信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog);
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }

        /// <summary>
        /// This public step calls GetRequestOFF on the handshake object. Its RequestOFFComplete
        /// handler then answers with ReceiveOFF. Errors are logged, and nothing is returned to the
        /// caller.
        /// </summary>
        public void SaveScaleCheckComplete()
        {
            try
            {
                IPLCRepuestHandshakeEmptyBucketCheckScale.GetRequestOFF();

            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }


        #endregion

        #region  地磅参数设置

        /// <summary>
        /// 进行保存设置数据
        /// </summary>
        /// <param name="systemSettingType">系统参数设置类型 </param>
        /// <param name="dicValue"> ClientHandler 是OPC  的  Oid,值为OPC 点位新值</param>
        public void SaveBoolenParameter(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                Dictionary<int, object> ss = new Dictionary<int, object>();
                int cID = 0;
                Item itemValue = null;
                // Each case runs the same three steps on a different group: copy the matching
                // values onto the group's items, log, and AsyncWrite the whole group.
                switch (systemSettingType)
                {
                    case SystemEnum.SystemSettingTypeEnum.MachineType:
                        // A null dicValue throws at this line. The catch logs it, and nothing is
                        // written.
                        foreach (int clientHandle in dicValue.Keys)
                        {
                            cID = clientHandle;
                            foreach (Item item in ISubGroupMachineType.DeviceGroup.ListItems)
                            {
                                itemValue = item;
                                // Keys with no matching item are skipped without notice. The break
                                // stops at the first match, so at most one item is set per key.
                                if (cID == itemValue.ClientHandle)
                                {
                                    // true becomes "1" and false becomes "0", the same string form
                                    // the manual signal write uses.
                                    itemValue.Value = dicValue[cID] == true ? "1" : "0";
                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入机台类型开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog, IDeviceChannel.Name + IDeviceChannel.LineNo);
                        // All items are sent, not only those named in dicValue. Items left out
                        // keep and resend their previous Value. The request handle is the plain
                        // TransactionID.
                        ISubGroupMachineType.AsyncWrite(ISubGroupMachineType.DeviceGroup.ListItems.ToArray(), ISubGroupMachineType.DeviceGroup.TransactionID);
                        // This log follows the call that issues the write; it is not tied to the
                        // write's completion.
                        arrLog = new ArrayList();
                        arrLog.Add("写入机台类型结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog, IDeviceChannel.Name + IDeviceChannel.LineNo);
                        break;
                    // Bucket type values go to ISubGroupBlankingWay, not to a group named after
                    // the setting.
                    case SystemEnum.SystemSettingTypeEnum.BucketType:
                        foreach (int clientHandle in dicValue.Keys)
                        {
                            cID = clientHandle;
                            foreach (Item item in ISubGroupBlankingWay.DeviceGroup.ListItems)
                            {
                                itemValue = item;
                                if (cID == itemValue.ClientHandle)
                                {
                                    itemValue.Value = dicValue[cID] == true ? "1" : "0";
                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入桶下料方式开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog, IDeviceChannel.Name + IDeviceChannel.LineNo);
                        // As with machine type, the whole ISubGroupBlankingWay item list is
                        // written, with the unchanged ones included.
                        ISubGroupBlankingWay.AsyncWrite(ISubGroupBlankingWay.DeviceGroup.ListItems.ToArray(), ISubGroupBlankingWay.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("写入桶下料方式结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog, IDeviceChannel.Name + IDeviceChannel.LineNo);
                        break;
                    // Empty-machine values go to ISubGroupEmptyMachine and are handled the same
                    // way as the other two cases.
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine:
                        foreach (int clientHandle in dicValue.Keys)
                        {
                            cID = clientHandle;
                            foreach (Item item in ISubGroupEmptyMachine.DeviceGroup.ListItems)
                            {
                                itemValue = item;
                                if (cID == itemValue.ClientHandle)
                                {
                                    itemValue.Value = dicValue[cID] == true ? "1" : "0";
                                    break;
                                }
                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("写入空桶试机开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog, IDeviceChannel.Name + IDeviceChannel.LineNo);
                        // As above, every ISubGroupEmptyMachine item is sent with the plain
                        // TransactionID.
                        ISubGroupEmptyMachine.AsyncWrite(ISubGroupEmptyMachine.DeviceGroup.ListItems.ToArray(), ISubGroupEmptyMachine.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("写入空桶试机结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.NormalLog, IDeviceChannel.Name + IDeviceChannel.LineNo);
                        break;



                    // Any other setting type writes nothing and returns without logging.
                    default:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ExceptionLog);//记录错误日志
            }
        }
        #endregion
    }
}
