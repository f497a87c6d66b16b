/*
 * Runs the manual measuring, empty-bucket calibration and automatic calibration exchanges between
 * this scale and a PLC, through device groups and request handshakes created from ISubServer. Each
 * InitLoad method builds its group or handshake on a background worker and wires the completion
 * events. The matching public method then issues an asynchronous write or read on a new task,
 * guarded by a bool field that completion handlers and catch blocks set back to true. Handlers
 * turn the results into log lines, retries and the class's E-prefixed events, while a separate
 * timer resets the bucket number when a countdown runs out.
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
using Melvirix.MicroScale.Business.Common.SystemManage;
using DProperty = ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.MicroScale.Business.CustomScale
{
    internal partial class Scale
    {
        #region Bucket 终了
        /// <summary>
        /// Restarts the bucket-number countdown from its full interval. Because the timer is
        /// stopped before it is started, a scan that arrives mid-countdown pushes the reset back
        /// instead of letting the earlier countdown expire.
        /// </summary>
        private void BucketNOTimerCountdown()
        {
            try
            {
                // arrLog is a shared field that gets a fresh list before each log write, so each
                // message is written on its own.
                arrLog = new ArrayList();
                arrLog.Add("扫描桶号倒计时开始 Bucket");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);

                BucketNOTimer.Close();
                BucketNOTimer.Stop();
                BucketNOTimer.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 扫描桶号倒计时结束
        /// </summary>
        private void BucketNOTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Stops the countdown before writing, so this expiry writes the reset once. A new
                // scan has to restart the countdown through BucketNOTimerCountdown.
                BucketNOTimer.Close();
                BucketNOTimer.Stop();
                arrLog = new ArrayList();
                arrLog.Add("扫描桶号倒计时结束 Bucket 复位==================================");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                // A BucketNo of 0 is handed to BarcodeCodeScanningWrite as the reset value for the
                // bucket number.
                Dictionary<string, int> dicDictionary = new Dictionary<string, int>();
                dicDictionary.Add("BucketNo", 0);
                BarcodeCodeScanningWrite(dicDictionary);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion Bucket

        #region BarcodeCodeScanning  终了1

        /// <summary>
        /// Creates the ManualMeasuringSignal group on a background worker. RunWorkerAsync returns
        /// at once, so this method returns before ISubGroupManualMeasuringSignal exists, and a
        /// MManualMeasuringSignalWrite issued before DoWork finishes would find the field unset.
        /// Setup errors are only logged and leave the group unset.
        /// </summary>
        private void InitLoadManualMeasuringSignal()
        {
            try
            {
                using (var bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            ISubGroupManualMeasuringSignal = ISubServer.CreateGroup(IDeviceChannel, "ManualMeasuringSignal");
                            // The completion handler is what sets the isManualMeasuringSignal gate
                            // back to true, so it has to be attached before any write is issued.
                            ISubGroupManualMeasuringSignal.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupManualMeasuringSignal_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    bgWorker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Writes one boolean signal to the PLC without blocking the caller. It goes ahead only
        /// while isManualMeasuringSignal is true. This method does not clear the flag itself; the
        /// completion handler or the catch below sets it back to true. The write runs on a new
        /// task, so exceptions from AsyncWrite stay in that task and never reach this catch, which
        /// covers only building and starting the task.
        /// </summary>
        public void MManualMeasuringSignalWrite(bool value, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                // While the gate is closed the request is dropped after a log line, not queued.
                if (!isManualMeasuringSignal)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获写入手动信号过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.ManualMeasuring));
                    return;
                }
                var task = new Task(() =>
                {
                    // The value is sent as a single byte, 1 for true and 0 for false, and the enum
                    // value rides along as ClientHandle so the completion handler can tell which
                    // signal was written. The request handle is TransactionID for true and
                    // TransactionID + 1 for false, so the handler can tell which value was written.
                    ISubGroupManualMeasuringSignal.AsyncWrite(new Item[] { 
                 new Item(1, 1, value ? (byte)1 : (byte)0) { ClientHandle = (int)ManualMeasuringSignal} }, value ? ISubGroupManualMeasuringSignal.DeviceGroup.TransactionID : ISubGroupManualMeasuringSignal.DeviceGroup.TransactionID + 1);
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isManualMeasuringSignal = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Handles write results for the signal group. It reopens the gate, works out from the
        /// request handle which value was written, and then either reports success through
        /// EManualSignalComplete or retries the same write.
        /// </summary>
        private void ISubGroupManualMeasuringSignal_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The gate reopens before anything else can throw, so even a malformed result
                // leaves later writes possible. The retries below depend on the gate being open.
                isManualMeasuringSignal = true;
                int Resquest;
                // If the handle's text is not a number, Resquest stays 0, and the result is taken
                // as a false write unless TransactionID is 0. For example, with TransactionID 5 a
                // true write sent handle 5 and a false write sent handle 6: a handle of 5 picks
                // the true branch and 6 picks the false one. This depends on TransactionID not
                // changing between the write and its completion.
                int.TryParse(requestHandle.ToString(), out Resquest);
                #region 写入成功
                // Success means a non-null array with no item whose ResultID is false. An empty
                // array also counts as success, but the Count checks below then raise no event.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    if (Resquest == ISubGroupManualMeasuringSignal.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入手动成功信号 True 成功，开始倒计时");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log);


                        if (ItemValues != null && ItemValues.Count() > 0)
                        {
                            if (EManualSignalComplete != null)
                            {
                                // Subscribers receive the written value and the signal kind, read
                                // back from the ClientHandle of the first item.
                                EManualSignalComplete(true, new int[] { ItemValues[0].ClientHandle });
                            }
                        }
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入手动成功信号 False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log);


                        if (ItemValues != null && ItemValues.Count() > 0)
                        {
                            if (EManualSignalComplete != null)
                            {
                                EManualSignalComplete(false, new int[] { ItemValues[0].ClientHandle });
                            }
                        }
                    }
                    #endregion 写入成功
                }
                else
                {
                    #region 写入失败
                    // A null result array skips the retry, so reopening the gate is its only
                    // effect.
                    if (ItemValues != null && ItemValues.Count() > 0)
                    {
                        if (Resquest == ISubGroupManualMeasuringSignal.DeviceGroup.TransactionID)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 写入手动配方写入成功信号 True 失败");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, IDeviceChannel.Name);
                            // A failed write is retried with the same signal kind and, through
                            // the request handle, the same value; the retry is unbounded while
                            // writes keep failing.
                            MManualMeasuringSignalWrite(true, (SystemEnum.ManualMeasuringSignal)ItemValues[0].ClientHandle);
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 写入手动配方写入成功信号 False 失败");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, IDeviceChannel.Name);
                            // A failed false write is retried the same way, with ClientHandle cast
                            // back to the enum it came from in MManualMeasuringSignalWrite.
                            MManualMeasuringSignalWrite(false, (SystemEnum.ManualMeasuringSignal)ItemValues[0].ClientHandle);
                        }
                    }
                    #endregion 写入失败
                }
            }
            catch (Exception ex)
            {
                // A null requestHandle throws on ToString and ends up here, after the gate has
                // already been reopened.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion BarcodeCodeScanning


        #region BarcodeCodeScanning  终了2
        /// <summary>
        /// Uses the same background setup as the signal group, here for the ManualMeasuringFlow
        /// group. The method returns before the group and its completion handler exist.
        /// </summary>
        private void InitLoadManualMeasuringFlow()
        {
            try
            {
                using (var bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            ISubGroupManualMeasuringFlow = ISubServer.CreateGroup(IDeviceChannel, "ManualMeasuringFlow");
                            ISubGroupManualMeasuringFlow.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupManualMeasuringFlow_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    bgWorker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Sends a manual measuring record for one tank as nine items in one write. Item 1 carries
        /// dicValue as it is. Items 2 to 9 carry the tank type, completion hour and minute, scale
        /// number, scale weighing, and completion year, month and day, all read from the tank model
        /// when the task runs. The write is gated by isManualMeasuringFlow in the same way as the
        /// signal write.
        /// </summary>
        public void MManualMeasuringWrite(Dictionary<int, int> dicValue, DProperty.TankNotify tank)
        {
            try
            {
                if (!isManualMeasuringFlow)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获写入手动Flow信号过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.ManualMeasuring));
                    return;
                }
                var task = new Task(() =>
                {
                    // A null anywhere along the tank model chains throws inside the task, so the
                    // catch below never sees it.
                    ISubGroupManualMeasuringFlow.AsyncWrite(new Item[] { 
                 new Item(1, 1, dicValue),
                 new Item(2, 2, null){Value=tank.TankModel.Tank_TBModel.TankEntity.TankType},
                 new Item(3, 3, null){Value=tank.TankModel.AccomplishState.AccomplishTimehControl.AccomplishTimeh.Hour},
                 new Item(4, 4, null){Value=tank.TankModel.AccomplishState.AccomplishTimehControl.AccomplishTimeh.Minute},
                 new Item(5, 5, null){Value=tank.TankModel.UnitModel.ScaleNO},
                 new Item(6, 6, null){Value=tank.TankModel.UnitModel.Unit_ADModel.Scale_Weighing},
                 new Item(7, 7, null){Value=tank.TankModel.AccomplishState.AccomplishDateControl.AccomplishDate.Year},
                 new Item(8, 8, null){Value=tank.TankModel.AccomplishState.AccomplishDateControl.AccomplishDate.Month},
                 new Item(9, 9, null){Value=tank.TankModel.AccomplishState.AccomplishDateControl.AccomplishDate.Day} }, ISubGroupManualMeasuringFlow.DeviceGroup.TransactionID);
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isManualMeasuringFlow = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Reopens the flow gate and logs success. A failed or null result gets no log line, retry
        /// or event, so the caller has to send the record again.
        /// </summary>
        private void ISubGroupManualMeasuringFlow_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                isManualMeasuringFlow = true;
                int Resquest;
                int.TryParse(requestHandle.ToString(), out Resquest);
                #region 写入成功
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC 写入手动Flow信号 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.ManualMeasuring));
                    #endregion 写入成功
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion BarcodeCodeScanning


        #region EmptyBucketCheckScale
        /// <summary>
        /// Builds the empty-bucket calibration setup on a background worker. It creates a PLC
        /// request handshake whose events drive the ON/OFF exchange, a two-count countdown that
        /// ends the ON phase, the EmptyBucketCheckScale group that reads the station number, and a
        /// 90-count countdown that limits that read. As with the other setups, these fields stay
        /// unset until DoWork has run.
        /// </summary>
        private void InitLoadEmptyBucketCheckScale()
        {
            try
            {
                using (var bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            IPLCRepuestHandshakeEmptyBucketCheckScale = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, "EmptyBucketCheckScaleDataUpload");
                            IPLCRepuestHandshakeEmptyBucketCheckScale.DeviceActionComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeEmptyBucketCheckScale_DeviceActionComplete);
                            IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveONComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveONComplete);
                            IPLCRepuestHandshakeEmptyBucketCheckScale.RequestOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeEmptyBucketCheckScale_RequestOFFComplete);
                            IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveOFFComplete);
                            IPLCRepuestHandshakeEmptyBucketCheckScale.StartOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeEmptyBucketCheckScale_StartOFFComplete);

                            // The log line in the ReceiveON handler calls this wait 2 s. The 90
                            // given to the station-number countdown below uses the same units.
                            DountdownEmptyBucketCheckScale = new Dountdown(2);
                            DountdownEmptyBucketCheckScale.TimeElapsedComplete += new DriverServiceEx.ReceiveEvent.DountdownEventArgs(DountdownEmptyBucketCheckScale_TimeElapsedComplete);
                            ISubGroupEmptyBucketScaleNo = ISubServer.CreateGroup(IDeviceChannel, "EmptyBucketCheckScale");
                            ISubGroupEmptyBucketScaleNo.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupEmptyBucketScaleNo_AsyncReadComplete);
                            DountdownEmptyBucketCheckScaleNo = new Dountdown(90);
                            DountdownEmptyBucketCheckScaleNo.TimeElapsedComplete += new DriverServiceEx.ReceiveEvent.DountdownEventArgs(DountdownEmptyBucketCheckScaleNo_TimeElapsedComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    bgWorker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// First step of the handshake: the PLC has raised its request, and the PC answers with
        /// ReceiveON. Its completion arrives in ReceiveONComplete.
        /// </summary>
        private void IPLCRepuestHandshakeEmptyBucketCheckScale_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 空桶校准点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 空桶校准点位交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                // The null guard stops a missing handshake from throwing, but the answer is then
                // skipped with only the log lines written.
                if (IPLCRepuestHandshakeEmptyBucketCheckScale != null)
                    IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 握交完成
        /// </summary>
        private void IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 空桶校准点位信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);

                

                arrLog = new ArrayList();
                arrLog.Add("空桶校准点位 倒计时 2s");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                // The wait starts only after ReceiveON is confirmed.
                // EPCCheckScaleHandShakeOnComplete therefore fires two counts after the PC's ON
                // was written, not when the PLC first asked.
                if (DountdownEmptyBucketCheckScale != null)
                {
                    DountdownEmptyBucketCheckScale.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }

        }

        /// <summary>
        /// Ends the ON phase by raising EPCCheckScaleHandShakeOnComplete. The OFF phase does not
        /// start until something calls MGetPLCRepuestHandshakeCheckScaleRequestOFF.
        /// </summary>
        private void DountdownEmptyBucketCheckScale_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("空桶校准点位 时间到");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                if (EPCCheckScaleHandShakeOnComplete != null)
                {
                    EPCCheckScaleHandShakeOnComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 获取PLC向PC发送数据交握 
        /// </summary>
        public void MGetPLCRepuestHandshakeCheckScaleRequestOFF()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 空桶校准点位 Requst OFF Complete,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                // Starts the OFF phase. Its completion arrives in RequestOFFComplete, which writes
                // the PC side OFF through ReceiveOFF.
                if (IPLCRepuestHandshakeEmptyBucketCheckScale != null)
                {
                    IPLCRepuestHandshakeEmptyBucketCheckScale.GetRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Second half of the OFF phase: once the PLC request is seen as OFF, ReceiveOFF is
        /// written, and ReceiveOFFComplete then ends the exchange.
        /// </summary>
        private void IPLCRepuestHandshakeEmptyBucketCheckScale_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 空桶校准点位 Requst OFF Complete,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                if (IPLCRepuestHandshakeEmptyBucketCheckScale != null)
                    IPLCRepuestHandshakeEmptyBucketCheckScale.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 交握
        /// </summary>
        private void IPLCRepuestHandshakeEmptyBucketCheckScale_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 空桶校准点位信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                // Raised only after ReceiveOFF completes, which closes the sequence that began in
                // DeviceActionComplete.
                if (EPCCheckScaleHandShakeOffComplete != null)
                {
                    EPCCheckScaleHandShakeOffComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void IPLCRepuestHandshakeEmptyBucketCheckScale_StartOFFComplete(object ActionEventArgs)
        {
        }
        /// <summary>
        /// 获取工位号
        /// </summary>
        public void MGetCheckScaleNo()
        {
            // Reads the calibration station number asynchronously. isCheckScaleNo works as a
            // one-at-a-time gate: it is cleared inside the task and reopened by the read
            // completion, the timeout, or either catch. A call that finds the gate closed is
            // dropped.
            try
            {
                if (!isCheckScaleNo)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取空桶校准工位号中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                    return;
                }
                var task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始获取校准工位号");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                        // The gate closes and the 90-count timeout starts before the read is
                        // issued, so a fast completion that stops the countdown finds it already
                        // running.
                        isCheckScaleNo = false;
                        DountdownEmptyBucketCheckScaleNo.Start();
                        // A null item list is read with the group's TransactionID as the handle,
                        // and the completion handler does not look at the handle.
                        ISubGroupEmptyBucketScaleNo.AsyncRead(null, ISubGroupEmptyBucketScaleNo.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        // This log line marks that the read was issued, not that the number has
                        // arrived.
                        arrLog.Add("校准工位号结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                    }
                    catch (Exception ex)
                    {
                        // If AsyncRead throws, the gate reopens while the countdown started above
                        // keeps running, and its expiry starts another attempt.
                        isCheckScaleNo = true;
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isCheckScaleNo = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 工位号接收
        /// </summary>
        private void ISubGroupEmptyBucketScaleNo_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stopping the timeout first keeps it from starting a second read for a result
                // that has already arrived.
                DountdownEmptyBucketCheckScaleNo.Stop();
                isCheckScaleNo = true;
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    // The raw value is scaled by its decimal digits and truncated: DecimalValue 35
                    // with DecimalDigit 1 gives 3.5, which becomes 3. An empty array passes the
                    // success test, FirstOrDefault returns null, and the resulting throw ends in
                    // the catch with no retry.
                    int ScaleNo = (int)(ItemValues.FirstOrDefault().DecimalValue / Math.Pow(10, ItemValues.FirstOrDefault().DecimalDigit));
                    
                    // ScaleMin is passed as 0 on every call.
                    double ScaleMin = 0;
                    //处理校准
                    if (EPCCheckScaleComplete != null)
                    {
                        EPCCheckScaleComplete(ScaleNo, ScaleMin);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取校准工位号失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                    // A failed read is retried at once. The gate was reopened above, so the call
                    // goes through, and this repeats for as long as reads keep failing.
                    MGetCheckScaleNo();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 获取工位号 超时
        /// </summary>
        private void DountdownEmptyBucketCheckScaleNo_TimeElapsedComplete(Object[] ActionEventArgs)
        {
            try
            {
                isBucketWeighingRead = true;
                // Reopening the gate before MGetCheckScaleNo is what lets the retry pass. A late
                // answer to the timed-out read can still arrive and stop the new countdown.
                isCheckScaleNo = true;
                arrLog = new ArrayList();
                arrLog.Add("获取校准工位号,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, LogTypeName);
                MGetCheckScaleNo();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion EmptyBucketCheckScale


        /// <summary>
        /// Sets up automatic calibration. It creates the AutoCheckScale group for parameter writes
        /// and reads, a PLC request handshake wired to the same five kinds of event as the
        /// empty-bucket one, and two countdowns of 2 and 90 counts. The fields stay unset until
        /// DoWork has run.
        /// </summary>
        private void InitLoadCalibrationScale()
        {
            try
            {
                using (var bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            ISubGroupAutoCheckScale = ISubServer.CreateGroup(IDeviceChannel, "AutoCheckScale");
                            ISubGroupAutoCheckScale.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupAutoCheckScale_AsyncWriteComplete);
                            ISubGroupAutoCheckScale.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupAutoCheckScale_AsyncReadComplete);
                            IPLCRepuestHandshakeAutoCheckScale = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, "AutoCheckScaleDataUpload");
                            IPLCRepuestHandshakeAutoCheckScale.DeviceActionComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeAutoCheckScale_DeviceActionComplete);
                            IPLCRepuestHandshakeAutoCheckScale.ReceiveONComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeAutoCheckScale_ReceiveONComplete);
                            IPLCRepuestHandshakeAutoCheckScale.RequestOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeAutoCheckScale_RequestOFFComplete);
                            IPLCRepuestHandshakeAutoCheckScale.ReceiveOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeAutoCheckScale_ReceiveOFFComplete);
                            IPLCRepuestHandshakeAutoCheckScale.StartOFFComplete += new DriverServiceEx.ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeAutoCheckScale_StartOFFComplete);

                            DountdownAutoCheckScale = new Dountdown(2);
                            DountdownAutoCheckScale.TimeElapsedComplete += new DriverServiceEx.ReceiveEvent.DountdownEventArgs(DountdownAutoCheckScale_TimeElapsedComplete);
                            DountdownAutoCheckScaleNo = new Dountdown(90);
                            DountdownAutoCheckScaleNo.TimeElapsedComplete += new DriverServiceEx.ReceiveEvent.DountdownEventArgs(DountdownAutoCheckScaleNo_TimeElapsedComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    bgWorker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// Writes calibration parameters as one item that carries the whole dictionary. The write
        /// is gated by isManualCalibration, which this method does not clear itself. The completion
        /// handler reopens the gate, and so does the catch for failures while starting the task.
        /// </summary>
        public void MManualCalibrationWrite(Dictionary<int, double > dicValue)
        {
            try
            {
                if (!isManualCalibration)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入自动校秤参数过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.ManualMeasuring));
                    return;
                }
                var task = new Task(() =>
                {
                    // The handle is the current TransactionID, but the completion handler decides
                    // only from ItemValues, not from the handle.
                    ISubGroupAutoCheckScale.AsyncWrite(new Item[] { 
                  new Item(1, 1, dicValue)
                 }, ISubGroupAutoCheckScale.DeviceGroup.TransactionID);
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isManualCalibration = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void ISubGroupAutoCheckScale_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The gate reopens before the result is checked, so a failed write can be issued
                // again by hand; only a full success raises EPCCalibrationRunComplete(0, 0).
                isManualCalibration = true;
                int Resquest;
                int.TryParse(requestHandle.ToString(), out Resquest);
                #region 写入成功
                // An empty array also counts as success here, and it raises the event.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC 写入自动校秤信号成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Melvirix_AutoScale_Log, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.ManualMeasuring));
                    if (EPCCalibrationRunComplete != null)
                    {
                        EPCCalibrationRunComplete(0, 0);
                    }
                    #endregion 写入成功
                }
                
            }
            catch (Exception ex)
            {
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }
    }
}
