/*
 * Connects the scale to named device-driver groups and turns their results into the scale's own
 * events and writes. Each InitLoad method creates one group on ISubServer over IDeviceChannel on a
 * BackgroundWorker and attaches a DataChanged, AsyncReadComplete or AsyncWriteComplete handler to
 * it. The change handlers keep only items whose ResultID is true, key them by ClientHandle, and
 * raise the matching event. Writes and reads pass the group's TransactionID plus an offset as the
 * request handle, and the completion handlers decode that offset to decide what to log and what to
 * write again. On the barcode path, isBarcodeCodeScanning lets one write through at a time: it is
 * cleared before a write and set again on completion or on an exception.
 */
using DriverServiceEx.Device;
using Melvirix.MicroScale.Business.Common.SystemManage;
using System;
using System.Collections.Generic;
using System.Linq;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.MicroScale.Business.CustomScale
{
    // PC IO相关
    partial class Scale
    {
        #region ==================================================PC Alarm==================================================

        /// <summary>
        /// PC Alarm 写入完成事件
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupPCAlarm_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Set back to true as soon as any completion arrives, before the result is
                // checked, so success and failure both clear it; MScaleReset sets the same flag.
                isPCAlarm = true;
                int lngTransactionID;
                // A handle that does not parse leaves lngTransactionID at 0, so such a write falls
                // into the False branches below unless TransactionID is itself 0. A null
                // requestHandle throws here and only reaches the error log.
                int.TryParse(requestHandle.ToString(), out lngTransactionID);
                // A write counts as successful only when the array is present and no item has
                // ResultID false; an empty array therefore also counts as success.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    // A handle equal to TransactionID with no offset marks a True write; any other
                    // handle is handled as a False write.
                    if (lngTransactionID == ISubGroupPCAlarm.DeviceGroup.TransactionID)//异常报警、未知
                    {
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("PC Alarm True 成功");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale);
                    }
                    else
                    {
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("PC Alarm False 成功");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale);
                    }
                }
                else
                {
                    if (lngTransactionID == ISubGroupPCAlarm.DeviceGroup.TransactionID)//异常报警
                    {
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("PC Alarm True 失败");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale);


                        // On failure the same value is written again through MPCAlarmWrite, and
                        // that write's completion comes back to this handler, so every failed
                        // completion issues one more write.
                        MPCAlarmWrite(true);
                    }
                    else
                    {
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("PC Alarm False 失败");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale);

                        MPCAlarmWrite(false);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region ==================================================Alarm==================================================
        /// <summary>
        /// 初始化秤中的报警信号
        /// </summary>
        private void InitLoadOPCAlarm()
        {
            try
            {
                // RunWorkerAsync returns at once, so this method returns before ISubGroupAlarm is
                // assigned. Code that reads the field straight after initialization can still find
                // it null.
                using (var mworker = new System.ComponentModel.BackgroundWorker())
                {
                    mworker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Exceptions from group creation are caught and logged inside the
                            // worker. The outer catch only sees failures while setting up the
                            // worker itself.
                            ISubGroupAlarm = ISubServer.CreateGroup(IDeviceChannel, "Alarm");//Alarm
                            ISubGroupAlarm.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupAlarm_DataChanged);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    // Nothing runs on completion; the group field and handler assignment in DoWork
                    // are the whole result.
                    mworker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    mworker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Alarm
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupAlarm_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A null array raises no event. An array whose items all failed still raises one,
                // with an empty dictionary.
                if (ItemValues != null)
                {
                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                    foreach (var mitem in ItemValues)
                    {
                        // Items with ResultID false are dropped, so the dictionary holds only the
                        // points that were read successfully.
                        if (mitem.ResultID)
                        {
                            // Two items with the same ClientHandle make Add throw. The catch then
                            // logs the exception and no event is raised for that batch.
                            dicValue.Add(mitem.ClientHandle, mitem.BooleanValue);
                        }
                    }
                    if (mAlarmEvent != null)
                    {
                        // Listeners receive the Alarm flag and the dictionary of ClientHandle to
                        // boolean state.
                        mAlarmEvent(SystemEnum.RealTimeFlagEnum.Alarm, dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region ==================================================控制点==================================================
        /// <summary>
        /// 初始化控制点
        /// </summary>
        private void InitLoadOPCControlPoint()
        {
            try
            {
                using (var mworker = new System.ComponentModel.BackgroundWorker())
                {
                    mworker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Same pattern as the alarm group: the "PCControl" group is created
                            // off the calling thread, and ISubGroupControlPoint stays null until
                            // the worker has run.
                            ISubGroupControlPoint = ISubServer.CreateGroup(IDeviceChannel, "PCControl"); //控制点
                            ISubGroupControlPoint.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupControlPoint_DataChanged);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    mworker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    mworker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 控制点
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupControlPoint_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                    foreach (var mitem in ItemValues)
                    {
                        if (mitem.ResultID)
                        {
                            // Same filtering and duplicate rule as the alarm handler; only
                            // successful items reach mControlEvent.
                            dicValue.Add(mitem.ClientHandle, mitem.BooleanValue);
                        }
                    }
                    if (mControlEvent != null)
                    {
                        mControlEvent(SystemEnum.RealTimeFlagEnum.Control, dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region ==================================================秤实际值==================================================
        /// <summary>
        /// 初始化秤的实际值
        /// </summary>
        private void InitLoadSubScaleRealValue()
        {
            try
            {
                using (var mworker = new System.ComponentModel.BackgroundWorker())
                {
                    mworker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The "ScaleValue" group delivers numeric items, which the handler
                            // below converts to doubles.
                            ISubGroupScaleRealValue = ISubServer.CreateGroup(IDeviceChannel, "ScaleValue");//秤实际值
                            ISubGroupScaleRealValue.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupScaleRealValue_DataChanged);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    mworker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    mworker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 秤的实际值
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupScaleRealValue_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    Dictionary<int, double> dicValue = new Dictionary<int, double>();
                    foreach (var mitem in ItemValues)
                    {
                        if (mitem.ResultID)
                        {
                            // The raw value is scaled down by its decimal digits. For example,
                            // DecimalValue 12345 with DecimalDigit 2 gives 12345 / 100 = 123.45,
                            // and DecimalDigit 0 leaves the value unchanged.
                            dicValue.Add(mitem.ClientHandle, mitem.DecimalValue / Math.Pow(10, mitem.DecimalDigit));
                        }
                    }
                    if (mScaleRealValueEvent != null)
                    {
                        // Raised under DicDoubleFlagEnum rather than RealTimeFlagEnum, because the
                        // payload holds doubles.
                        mScaleRealValueEvent(SystemEnum.DicDoubleFlagEnum.ScaleRealValue, dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region ==================================================Measuring  flag==================================================
        /// <summary>
        ///初始化Measuring  flag
        /// </summary>
        private void InitLoadSubMeasuringFlag()
        {
            try
            {
                using (var mworker = new System.ComponentModel.BackgroundWorker())
                {
                    mworker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The "MeasurementState" group reports boolean measuring signals,
                            // which the handler below forwards as MeasuringSignals.
                            ISubGroupMeasuringFlag = ISubServer.CreateGroup(IDeviceChannel, "MeasurementState");//Measuring  flag
                            ISubGroupMeasuringFlag.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupMeasuringFlag_DataChanged);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    mworker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    mworker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        ///Measuring  flag
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupMeasuringFlag_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                    foreach (var mitem in ItemValues)
                    {
                        if (mitem.ResultID)
                        {
                            // Same rules as the other boolean handlers: failed items are skipped
                            // and a duplicate ClientHandle stops the whole batch.
                            dicValue.Add(mitem.ClientHandle, mitem.BooleanValue);
                        }
                    }
                    if (mMeasuringFlagEvent != null)
                    {
                        mMeasuringFlagEvent(SystemEnum.RealTimeFlagEnum.MeasuringSignals, dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region ==================================================Measuring  Speed==================================================
        /// <summary>
        ///初始化 Measuring  Speed
        /// </summary>
        private void InitLoadSubMeasuringSpeed()
        {
            try
            {
                using (var mworker = new System.ComponentModel.BackgroundWorker())
                {
                    mworker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The "MeasurementSpeed" group reports scaled numeric values, handled
                            // like the scale values below.
                            ISubGroupMeasuringSpeed = ISubServer.CreateGroup(IDeviceChannel, "MeasurementSpeed");//Measuring  speed 
                            ISubGroupMeasuringSpeed.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupMeasuringSpeed_DataChanged);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    mworker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    mworker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        ///Measuring  speed
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupMeasuringSpeed_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    Dictionary<int, double> dicValue = new Dictionary<int, double>();
                    foreach (var mitem in ItemValues)
                    {
                        if (mitem.ResultID)
                        {
                            // Uses the same DecimalValue / 10^DecimalDigit conversion as the scale
                            // values, e.g. 250 with one digit gives 25.0.
                            dicValue.Add(mitem.ClientHandle, mitem.DecimalValue / Math.Pow(10, mitem.DecimalDigit));
                        }
                    }
                    if (mSpeedEvent != null)
                    {
                        mSpeedEvent(SystemEnum.DicDoubleFlagEnum.Speed, dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region ==================================================寸动获取重量==================================================
        /// <summary>
        ///初始化寸动获取重量
        /// </summary>
        private void InitLoadOPCInchWeighing()
        {
            try
            {
                using (var mworker = new System.ComponentModel.BackgroundWorker())
                {
                    mworker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Unlike the other groups, this one is used for explicit reads, so it
                            // hooks AsyncReadComplete instead of DataChanged.
                            ISubGroupInchPE = ISubServer.CreateGroup(IDeviceChannel, "GetInchPEWeighing");//寸动获取重量
                            ISubGroupInchPE.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupInchPE_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    mworker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    mworker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 寸动获取重量
        /// </summary>
        /// <param name="BucketNo"></param>
        public void MInchWeighingRead(int BucketNo)
        {
            try
            {
                // The work runs on a task, so MInchWeighingRead returns straight away and its
                // exceptions are logged inside the task rather than reaching the caller.
                System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
                {
                    try
                    {
                        // The bucket number is carried in the request handle as TransactionID +
                        // BucketNo, and ISubGroupInchPE_AsyncReadComplete recovers it by
                        // subtracting TransactionID. The read is only requested here; its result
                        // arrives later in that handler.
                        ISubGroupInchPE.AsyncRead(null, ISubGroupInchPE.DeviceGroup.TransactionID + BucketNo);
                        // The snapshot is built straight after the read is requested, without
                        // waiting for it, so it reflects the arrays as they are now rather than
                        // the result of this read.
                        WeightData[] weightDatas = new WeightData[SystemManage.GetIns().SystemSettingModel.PLC_NumberOfBuckets];
                        // Every source array must have at least PLC_NumberOfBuckets entries. A
                        // shorter one throws, the catch below logs the exception, and no data is
                        // distributed.
                        for (int i = 0; i < SystemManage.GetIns().SystemSettingModel.PLC_NumberOfBuckets; i++)
                        {
                            weightDatas[i] = new WeightData()
                            {
                                Valid_Weight_Data_Flag = mfR8WeighResult[i],//有效重量数据标志
                                R8WeighResult = mfR8WeighResult[i],//每桶计量结果
                                WlWeighErr = (int)R8mfWeighErr[i],//计量错误代码
                                TolWeighPosition = R8mfTolWeighPosition[i],//合计计量位置工程位置

                                AAB = ArrDataAAB[i],//随机码
                                WlWeight = mfActiveWeigh[i],//有效重量

                                wContWeigFailCount = R8WContWeigFailCount[i],//重复计量次数
                                wProv_Weight = wContWeig[i],//假设重量

                                mfOk_Weight = mfConfirmedWeigh[i], //确定的重量

                                taliy_weigh = R8mfAccumulatedQuantity[i], //日量计重

                                cup_number_real = mfR8CurrentQuantity[i], //实际投入计数
                            };
                        }
                        // The whole per-bucket snapshot goes to pCIO in one call, ordered by
                        // bucket index from 0.
                        pCIO.MDistributeWeightData(weightDatas);
                    }
                    catch (Exception ex)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(ex);
                    }
                });
                // Started on the default scheduler; if ISubGroupInchPE is still null, the
                // exception is logged inside the task.
                task.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        ///寸动获取重量
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupInchPE_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                int lngTransactionID;
                // The handle is the one built in MInchWeighingRead, TransactionID plus the bucket
                // number.
                int.TryParse(requestHandle.ToString(), out lngTransactionID);
                // Results are used only when every item succeeded. If any item failed, no event is
                // raised and no new read is issued.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    Dictionary<int, double> dicValue = new Dictionary<int, double>();
                    int mintClientHandle = 0;
                    foreach (Item itm in ItemValues)
                    {
                        // When ClientHandle values repeat, only the first item is logged and kept.
                        if (!dicValue.ContainsKey(itm.ClientHandle))
                        {
                            // The bucket number is derived once, from the first kept item. For
                            // example, TransactionID 100 and BucketNo 7 give handle 107, so 107 -
                            // 100 = 7. With BucketNo 0 the check stays true, but every pass
                            // computes the same 0.
                            if (mintClientHandle == 0)
                                mintClientHandle = lngTransactionID - ISubGroupInchPE.DeviceGroup.TransactionID; ;
                            // Same scaling as the other numeric groups, e.g. 5200 with three
                            // digits gives 5.2.
                            double mintPE = (itm.DecimalValue / Math.Pow(10, itm.DecimalDigit));

                            arrLog = new System.Collections.ArrayList();
                            arrLog.Add(string.Format("获取{0}桶的寸动重量成功,重量时间{1}", itm.ClientHandle, mintPE));
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, LogTypeName);

                            dicValue.Add(itm.ClientHandle, mintPE);
                        }
                    }
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("触发获取桶的寸动重量成功事件");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Flag, global::Common.TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FlagOfMeasurement));

                    // An empty but valid array still raises the event, with bucket 0 and an empty
                    // dictionary.
                    if (mInchWeighingEvent != null)
                    {
                        mInchWeighingEvent(mintClientHandle, dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region ==================================================强制排出==================================================
        /// <summary>
        /// 强制排出
        /// </summary>
        public void VibrateFlagWrite(int TankNo)
        {
            try
            {
                // Only the first entry with a matching TankNo is used. When no entry matches, the
                // call does nothing.
                var mTBibrate = TBibrate.Where(v => v.TankNo == TankNo).FirstOrDefault();
                if (mTBibrate != null)
                {
                    // Always writes true here; this method sets no false value.
                    mTBibrate.VibrateFlagWrite(true);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region 秤复位相关 + void MScaleReset()
        /// <summary>
        /// 设备主副秤复位
        /// 1.计数器复位
        /// </summary>
        public void MScaleReset()
        {
            try
            {
                #region DefaultValue


                // Each countdown is stopped only if it exists, so a reset before the countdowns
                // are created does not throw.
                if (DountdownBucketWeighing != null)
                {
                    DountdownBucketWeighing.Stop();
                }
                if (DountdownFormula != null)
                {
                    DountdownFormula.Stop();
                }
                if (DountdownNextMeasuringFlag != null)
                {
                    DountdownNextMeasuringFlag.Stop();
                }
                if (DountdownPCControlReset != null)
                {
                    DountdownPCControlReset.Stop();
                }
                if (DountdownEmptyBucketCheckScale != null)
                {
                    DountdownEmptyBucketCheckScale.Stop();
                }
                if (DountdownEmptyBucketCheckScaleNo != null)
                {
                    DountdownEmptyBucketCheckScaleNo.Stop();
                }
                if (DountdownAutoCheckScale != null)
                {
                    DountdownAutoCheckScale.Stop();
                }
                if (DountdownAutoCheckScaleNo != null)
                {
                    DountdownAutoCheckScaleNo.Stop();
                }



                // After the countdowns are stopped, every state flag is put back to true,
                // including isPCAlarm and isBarcodeCodeScanning, which also reopens the write gate
                // in case a completion never arrived.
                isAuto_Manual = true;//默认手动
                isBarcodeCodeScanning = true;
                isBucketWeighingRead = true;
                isManualMeasuringSignal = true;
                isNextMeasuringFlag = true;
                isPause = true;//暂停
                isPCAlarm = true;
                isPCControlReset = true;
                isCheckScaleNo = true; //暂停查桶

                #endregion
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region 扫描

        #region InitBarcode
        /// <summary>
        /// The two timers are created before the group, so they exist by the time the barcode write
        /// and countdown methods use them.
        /// </summary>
        private void InitLoadBarcodeCodeScanning()
        {
            try
            {
                //桶号写入超时
                BucketNOTimer = new System.Timers.Timer();
                // Created disabled, so neither timer fires until code elsewhere starts it.
                // BucketNOTimer uses an 8000 ms interval.
                BucketNOTimer.Enabled = false;
                BucketNOTimer.Interval = 8000;
                BucketNOTimer.Elapsed += BucketNOTimer_Elapsed;

                //扫描完成旗标时间（2秒）
                ScanBarcodeOKTimer = new System.Timers.Timer();
                ScanBarcodeOKTimer.Enabled = false;
                // 2000 ms after ScanBarcodeOKCountdown starts it, ScanBarcodeOKTimer_Elapsed
                // writes the scan flag back to 0.
                ScanBarcodeOKTimer.Interval = 2000;
                ScanBarcodeOKTimer.Elapsed += ScanBarcodeOKTimer_Elapsed;

                #region Scanning

                using (var mworker = new System.ComponentModel.BackgroundWorker())
                {
                    mworker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // The group is assigned on the worker thread. BarcodeCodeScanningWrite
                            // checks it for null and logs instead of writing while it is missing.
                            ISubGroupBarcodeCodeScanning = ISubServer.CreateGroup(IDeviceChannel, "BarcodeCodeScanning"); //扫描
                            ISubGroupBarcodeCodeScanning.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupBarcodeCodeScanning_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    mworker.RunWorkerCompleted += (send, args) =>
                    {
                    };
                    mworker.RunWorkerAsync();
                }
                #endregion
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        /// <summary>
        /// 扫描完成，写入旗标
        /// </summary>
        /// <param name="BucketNO"></param>
        /// <param name="ScanOK"></param>
        public void MScanBarcodeComplete(int BucketNO, bool ScanOK)
        {
            try
            {
                // The flag key is added before BucketNo, so a successful scan writes both values
                // in one request.
                Dictionary<string, int> dicFlag = new Dictionary<string, int>();
                if (ScanOK)//是否OK
                {
                    // With ScanOK false only the bucket number is written, which gives the write
                    // an offset of 100 plus the bucket number.
                    dicFlag.Add("BarcodeScanningOK", 1);
                }
                dicFlag.Add("BucketNo", BucketNO);

                arrLog = new System.Collections.ArrayList();
                arrLog.Add(string.Format("机台{0},扫描完成写入旗标和桶号{1},扫描完成旗标{2}" + "============================================================", systemSetting.MachineID
                    , BucketNO, ScanOK));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, global::Common.TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                // The values are passed on without a retry of their own; failed writes are
                // repeated from the completion handler.
                BarcodeCodeScanningWrite(dicFlag);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 写入扫描相关旗标
        /// </summary>
        private void BarcodeCodeScanningWrite(Dictionary<string, int> dicValue)
        {
            try
            {
                // While a previous write is still waiting for its completion, this request is
                // logged and dropped, not queued.
                if (!isBarcodeCodeScanning)//多线程连续操作，有可能有丢失内容的情况产生
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("写入扫描旗标过程中........");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, global::Common.TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                    return;
                }
                System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
                {
                    try
                    {
                        if (ISubGroupBarcodeCodeScanning != null)
                        {
                            // The gate is closed only once the group is known to exist. When the
                            // group is null, the flag stays true and later writes can still try.
                            isBarcodeCodeScanning = false;
                            List<ValueItem> lstVals = new List<ValueItem>();
                            foreach (var mValue in dicValue)
                            {
                                if (mValue.Key == "BucketNo")
                                {
                                    //桶号写入超时定时器
                                    BucketNOTimer.Close();
                                    BucketNOTimer.Stop();
                                    BucketNOTimer.Start();

                                    // The BucketNo key goes to item 050X1520; every other key,
                                    // including BarcodeScanningOK, goes to 050X1305.
                                    lstVals.Add(new ValueItem("050X1520", mValue.Value));
                                    continue;
                                }
                                lstVals.Add(new ValueItem("050X1305", mValue.Value));//旗标
                            }
                            // The request handle is the group TransactionID plus an offset: 2 for a
                            // scan flag reset, 1 for a bucket number reset, 10 plus the bucket number
                            // for a scan with the flag, and 100 plus it for a bucket number alone.
                            // The completion handler compares the returned handle against these
                            // offsets to tell the kinds of write apart.
                            int mintOffset;
                            // Worked offsets: {BarcodeScanningOK 1, BucketNo 15} gives 25,
                            // {BucketNo 15} gives 115, {BucketNo 0} gives 1, and
                            // {BarcodeScanningOK 0} gives 2. A combined write with bucket 0 gives
                            // 10, so it is not mistaken for the bucket reset.
                            if (!dicValue.ContainsKey("BucketNo"))
                                mintOffset = 2;
                            else if (!dicValue.ContainsKey("BarcodeScanningOK") && dicValue["BucketNo"] == 0)
                                mintOffset = 1;
                            else
                                mintOffset = (dicValue.ContainsKey("BarcodeScanningOK") ? 10 : 100) + dicValue["BucketNo"];
                            // The gate reopens only when
                            // ISubGroupBarcodeCodeScanning_AsyncWriteComplete runs, or when an
                            // exception is caught.
                            ISubGroupBarcodeCodeScanning.AsyncWrite(lstVals.ToArray(), mintOffset + ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID);
                        }
                        else
                        {
                            // Without the group nothing is written, and the gate stays open
                            // because it was never closed.
                            arrLog = new System.Collections.ArrayList();
                            arrLog.Add(string.Format("机台{0}扫描，写入扫描旗标的ITEM出错" + "==========================", systemSetting.MachineID));
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, global::Common.TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Reopens the gate, so a write that fails before a completion can arrive
                        // does not block every later write.
                        isBarcodeCodeScanning = true;
                        global::Common.Log.GetIns().WriteErrorLog(ex);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                // Covers failures while creating or starting the task, when no completion will
                // ever arrive.
                isBarcodeCodeScanning = true;
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 扫描旗标写入完成
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupBarcodeCodeScanning_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Reopened before the result is checked, so the retry writes issued below pass the
                // gate check in BarcodeCodeScanningWrite.
                isBarcodeCodeScanning = true;
                int lngTransactionID;
                int.TryParse(requestHandle.ToString(), out lngTransactionID);
                // Same success rule as the other completions: the array must be present and no
                // item may have ResultID false.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("写入扫描旗标成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, "Barcode");
                    // Offset 1 is the bucket number reset written as BucketNo 0 without the flag.
                    if (lngTransactionID == (ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1))//扫描
                    {
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("桶号复位成功  Bucket");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, "Barcode");
                    }
                    else if (lngTransactionID == (ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2))//扫描
                    {
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("扫描完成旗标复位成功 Scan");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, "Barcode");
                    }
                    else
                    {
                        // Every other offset is a bucket number write, with or without the scan
                        // flag.
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("扫描成功，写入桶号和扫描完成旗标成功 Scan Bucket");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, "Barcode");
                    }
                }
                else
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("写入扫描旗标失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, "Barcode");

                    // On failure the same content is rebuilt from the handle alone and written
                    // again. Its completion comes back here, so each failure issues one more
                    // attempt.
                    if (lngTransactionID == (ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1))//扫描
                    {
                        Dictionary<string, int> dicFlag = new Dictionary<string, int>();
                        dicFlag.Add("BucketNo", 0);
                        BarcodeCodeScanningWrite(dicFlag);
                    }
                    else if (lngTransactionID == (ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2))//扫描
                    {
                        Dictionary<string, int> dicFlag = new Dictionary<string, int>();
                        dicFlag.Add("BarcodeScanningOK", 0);
                        BarcodeCodeScanningWrite(dicFlag);
                    }
                    else
                    {
                        Dictionary<string, int> dicFlag = new Dictionary<string, int>();
                        // On a retry of the combined write, the bucket number is recovered as the
                        // handle minus 10 minus TransactionID. For example, handle 125 with
                        // TransactionID 100 gives bucket 15; 90 or more means a bucket number
                        // written without the flag.
                        int mintBucketNo = lngTransactionID - 10 - ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID;
                        // For a bucket-only write, the handle holds 100 + bucket, so the decoded
                        // value is 90 + bucket. For example, bucket 15 alone with TransactionID
                        // 100 gives 215 - 10 - 100 = 105, and 105 - 90 = 15 with no flag. This
                        // decoding holds only while combined writes use bucket numbers below 90.
                        if (mintBucketNo >= 90)
                            mintBucketNo -= 90;
                        else
                            dicFlag.Add("BarcodeScanningOK", 1);
                        // The retry rebuilds the original keys, so BarcodeCodeScanningWrite
                        // computes the same offset and the completion can decode it again.
                        dicFlag.Add("BucketNo", mintBucketNo);
                        BarcodeCodeScanningWrite(dicFlag);
                    }
                }
            }
            catch (Exception ex)
            {
                isBarcodeCodeScanning = true;
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 扫描完成倒计时
        /// </summary>
        private void ScanBarcodeOKCountdown()
        {
            try
            {
                // Pairs with ScanBarcodeOKTimer_Elapsed: this starts the 2000 ms countdown, and
                // the Elapsed handler writes the scan flag back to 0.
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("扫描旗标倒计时开始 Scan");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, global::Common.TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                ScanBarcodeOKTimer.Close();
                ScanBarcodeOKTimer.Stop(); ScanBarcodeOKTimer.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 扫描旗标复位
        /// </summary>
        private void ScanBarcodeOKTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // The timer is stopped first, so one countdown leads to a single reset write.
                ScanBarcodeOKTimer.Close();
                ScanBarcodeOKTimer.Stop();

                arrLog = new System.Collections.ArrayList();
                arrLog.Add("扫描旗标倒计时结束 Scan 复位" + "==================================");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Scale, global::Common.TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
                Dictionary<string, int> dicFlag = new Dictionary<string, int>();
                dicFlag.Add("BarcodeScanningOK", 0);
                // Written with offset 2. If an earlier write is still waiting for its completion,
                // the gate drops this reset and only logs it.
                BarcodeCodeScanningWrite(dicFlag);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion
    }
}
