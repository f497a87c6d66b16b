/*
 * Connects the scale to parameter groups on the device and turns their asynchronous results into
 * this class's events. The InitLoad methods create each group on a BackgroundWorker thread and
 * subscribe the handlers below, so a group field is unset until that work has run. Read
 * completions fold the returned items into a ClientHandle-to-Boolean dictionary and raise
 * GetBoolenParameterComplete with a setting type. Write completions raise SaveParameterComplete
 * only when every item succeeded. The barcode path differs: a flag allows one write at a time, the
 * request handle encodes which kind of write it was, and a failed write is reissued through
 * WirteBarcodeCodeScanning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Common;

using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using LogType = Common.Log.LogType;
using SystemSettingTypeEnum = CustomScale.Business.Common.SystemManage.SystemEnum.SystemSettingTypeEnum;

namespace CustomScale.Business.CustomScale
{
    public partial class VanScale
    {
        #region 机台类型
        /// <summary>
        /// Handles the machine-type group's read result. A null array or any item with a false
        /// ResultID only logs the failure and raises no event, so subscribers never get a partial
        /// set of values.
        /// </summary>
        void ISubGroupMachineType_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Where(...).Count() == 0 is also true for an empty array. An empty read still
                // counts as success and hands GetBoolenParameterComplete an empty dictionary.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    // arrLog is a shared field that is replaced before every log entry, so each
                    // message is written from a new one-element list.
                    arrLog = new ArrayList();
                    arrLog.Add("获取机台类型成功");
                    // The log source is the channel name concatenated with its line number, which
                    // keeps entries from different channels apart.
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    var dicValue = new Dictionary<int, Boolean>();
                    foreach (Item Item in ItemValues)
                    {
                        // When two items share a ClientHandle, only the first value is kept. For
                        // example, handles 3 and 3 with values true and false give {3: true}, so
                        // duplicates never throw here, unlike in the DataChanged handler.
                        if (!dicValue.ContainsKey(Item.ClientHandle))
                        {
                            dicValue.Add(Item.ClientHandle, Item.BooleanValue);
                        }
                    }
                    // GetBoolenParameterComplete is optional. With no subscriber, a successful read is only logged.
                    if (GetBoolenParameterComplete != null)
                    {
                        GetBoolenParameterComplete(SystemSettingTypeEnum.MachineType, dicValue);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取其他参数失败");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by a GetBoolenParameterComplete subscriber,
                // is logged as fatal and not rethrown to the driver's callback.
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        /// <summary>
        /// Handles the machine-type group's write result. SaveParameterComplete is raised only when every item was
        /// written without error, so a listener never sees a partial save as saved.
        /// </summary>
        void ISubGroupMachineType_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The same all-or-nothing test as the read handlers. An empty array counts as
                // success and still raises SaveParameterComplete.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存机台类型 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    if (SaveParameterComplete != null)
                    {
                        SaveParameterComplete(SystemSettingTypeEnum.MachineType);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存机台类型 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        #endregion

        #region 下料方式

        /// <summary>
        /// 下料方式 初始化加载
        /// </summary>
        private void InitLoadBlankingWay()
        {
            try
            {
                // DoWork runs on a thread-pool thread, so this method returns before
                // ISubGroupBlankingWay is assigned. Code that reads or writes the group must run
                // only after that work has finished.
                using (BackgroundWorker BWAsync = new BackgroundWorker())
                {
                    DoWorkEventHandler doWorkHandler = delegate(Object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // CreateGroup receives the channel and the group name. If it throws,
                            // the inner catch logs the exception, the field keeps its previous
                            // value and no handlers are attached.
                            ISubGroupBlankingWay = ISubServer.CreateGroup(IDeviceChannel, "BlankingWay");
                            // Of the groups set up here, this is the only one that subscribes
                            // DataChanged, so only blanking-way values are pushed by the device
                            // without a read.
                            ISubGroupBlankingWay.DataChanged +=
                                new DataChangedEventHandler(ISubGroupBlankingWay_DataChanged);

                            ISubGroupBlankingWay.AsyncWriteComplete +=
                                new AsyncWriteCompleteEventHandler(ISubGroupBlankingWay_AsyncWriteComplete);
                            ISubGroupBlankingWay.AsyncReadComplete +=
                                new AsyncReadCompleteEventHandler(ISubGroupBlankingWay_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
                        }
                    };
                    BWAsync.DoWork += doWorkHandler;
                    // The completed handler disposes the worker after DoWork has returned.
                    RunWorkerCompletedEventHandler workerHandler = delegate(Object send, RunWorkerCompletedEventArgs args) { BWAsync.Dispose(); };
                    BWAsync.RunWorkerCompleted += workerHandler;
                    BWAsync.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // Only a failure while setting up or starting the worker reaches this catch.
                // Errors inside DoWork are handled by the inner catch.
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        /// <summary>
        /// 下料方式读完成事件
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        void ISubGroupBlankingWay_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取下料方式成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    var dicValue = new Dictionary<int, Boolean>();
                    foreach (Item Item in ItemValues)
                    {
                        if (!dicValue.ContainsKey(Item.ClientHandle))
                        {
                            dicValue.Add(Item.ClientHandle, Item.BooleanValue);
                        }
                    }
                    if (GetBoolenParameterComplete != null)
                    {
                        // Blanking-way read results are reported under
                        // SystemSettingTypeEnum.BucketType, and subscribers see them only under
                        // that type.
                        GetBoolenParameterComplete(SystemSettingTypeEnum.BucketType, dicValue);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取下料方式失败");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        /// <summary>
        /// 下料方式 写完成事件
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        void ISubGroupBlankingWay_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存下料方式 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    if (SaveParameterComplete != null)
                    {
                        // The save is also reported as BucketType, which matches the read handler
                        // for this group.
                        SaveParameterComplete(SystemSettingTypeEnum.BucketType);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存下料方式 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        /// <summary>
        /// 下料方式 数据改变事件
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        void ISubGroupBlankingWay_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Unlike the read handlers, change notifications are passed on item by item. Only
                // items with a good ResultID are included, so RealTimeValue can receive a partial or empty
                // dictionary.
                if (ItemValues != null)
                {
                    var dicValue = new Dictionary<int, bool>();

                    foreach (Item Item in ItemValues)
                    {
                        if (Item.ResultID)
                        {
                            // Add is called without a ContainsKey check. Two good items with the
                            // same ClientHandle throw, the catch logs the exception and
                            // RealTimeValue is not raised for that batch.
                            dicValue.Add(Item.ClientHandle, Item.BooleanValue);
                        }
                    }
                    if (RealTimeValue != null)
                    {
                        // Every batch is published under the fixed key "Measurement", even though
                        // it comes from the blanking-way group.
                        RealTimeValue("Measurement", dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        #endregion

        #region 空桶试机

        /// <summary>
        /// 空桶试机 初始化加载
        /// </summary>
        private void InitLoadEmptyMachine()
        {
            try
            {
                // Group creation again runs on a worker thread. This group hooks only read and
                // write completion, so its values change here only through explicit reads.
                using (BackgroundWorker BWAsync = new BackgroundWorker())
                {
                    DoWorkEventHandler doWorkHandler = delegate(Object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            ISubGroupEmptyMachine = ISubServer.CreateGroup(IDeviceChannel, "EmptyMachine");
                            ISubGroupEmptyMachine.AsyncWriteComplete +=
                                new AsyncWriteCompleteEventHandler(ISubGroupEmptyMachine_AsyncWriteComplete);
                            ISubGroupEmptyMachine.AsyncReadComplete +=
                                new AsyncReadCompleteEventHandler(ISubGroupEmptyMachine_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
                        }
                    };
                    BWAsync.DoWork += doWorkHandler;
                    RunWorkerCompletedEventHandler workerHandler = delegate(Object send, RunWorkerCompletedEventArgs args) { BWAsync.Dispose(); };
                    BWAsync.RunWorkerCompleted += workerHandler;
                    BWAsync.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        /// <summary>
        /// 空桶试机 读完成事件
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        void ISubGroupEmptyMachine_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取空桶试机成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    var dicValue = new Dictionary<int, Boolean>();
                    foreach (Item Item in ItemValues)
                    {
                        if (!dicValue.ContainsKey(Item.ClientHandle))
                        {
                            dicValue.Add(Item.ClientHandle, Item.BooleanValue);
                        }
                    }
                    if (GetBoolenParameterComplete != null)
                    {
                        // Empty-machine results use the same first-value-wins handling of
                        // duplicate handles and are reported under
                        // SystemSettingTypeEnum.EmptyMachine.
                        GetBoolenParameterComplete(SystemSettingTypeEnum.EmptyMachine, dicValue);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取空桶试机失败");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        /// <summary>
        /// 空桶试机 写完成事件
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        void ISubGroupEmptyMachine_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存空桶试机 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    if (SaveParameterComplete != null)
                    {
                        SaveParameterComplete(SystemSettingTypeEnum.EmptyMachine);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("保存空桶试机 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        /// <summary>
        /// Guards only the test-and-clear of isBarcodeCodeScanning, so two concurrent callers
        /// cannot both see the flag set and both start a write. The places that later set the flag
        /// back to true do so without taking this lock.
        /// </summary>
        private readonly object barcodeWriteLock = new object();

        /// <summary>
        /// 扫描条码 初始化加载
        /// </summary>
        void InitLoadBarcodeCodeScanning()
        {
            try
            {
                using (BackgroundWorker BWAsync = new BackgroundWorker())
                {
                    DoWorkEventHandler doWorkHandler = delegate(Object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // The barcode group subscribes only to write completion; nothing in
                            // this class reads it back.
                            ISubGroupBarcodeCodeScanning = ISubServer.CreateGroup(IDeviceChannel, "BarcodeCodeScanning");
                            ISubGroupBarcodeCodeScanning.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(ISubGroupBarcodeCodeScanning_AsyncWriteComplete);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
                        }
                    };
                    BWAsync.DoWork += doWorkHandler;
                    RunWorkerCompletedEventHandler workerHandler = delegate(Object send, RunWorkerCompletedEventArgs args) { BWAsync.Dispose(); };
                    BWAsync.RunWorkerCompleted += workerHandler;
                    BWAsync.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        /// <summary>
        /// 扫描条码 写入 桶号 和 扫描完成旗标 
        /// </summary>
        /// <param name="dicValue">写入具体信息</param>
        public void WirteBarcodeCodeScanning(Dictionary<string, int> dicValue)
        {
            try
            {
                // isBarcodeCodeScanning is true when no barcode write is outstanding. A call made
                // while a write is pending is logged and dropped, not queued, so a caller whose
                // value matters must call again later.
                lock (barcodeWriteLock)
                {
                    if (!isBarcodeCodeScanning)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("获写入扫描旗标过程中........");
                        // The rejection is logged without the channel-name source argument that
                        // the other log calls pass.
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication);
                        return;
                    }
                    // Clearing the flag inside the lock claims the single write slot. It stays
                    // false until the write-completion handler, the faulted continuation or the
                    // outer catch sets it back.
                    isBarcodeCodeScanning = false;
                }
                var task = new Task(() =>
                {
                    // The write starts one second after the call. The busy flag is cleared
                    // before the task is created.
                    Thread.Sleep((int)(1000));
                    // Both items are found by name in the group's item list. If either is missing,
                    // no write is issued and the task ends normally, so the flag is left cleared.
                    Item BarcodeScanningOK = ISubGroupBarcodeCodeScanning.DeviceGroup.ListItems.FirstOrDefault(t => t.Name == "BarcodeScanningOK");
                    Item BucketNo = ISubGroupBarcodeCodeScanning.DeviceGroup.ListItems.FirstOrDefault(t => t.Name == "BucketNo");
                    // The request handle is built from dicValue["BucketNo"] whenever the
                    // dictionary has more than one entry, so a multi-entry dictionary must contain
                    // BucketNo. An empty dictionary writes the items' current values and is tagged
                    // as a flag reset (+2).
                    if (BarcodeScanningOK != null && BucketNo != null)
                    {
                        // Only the keys BarcodeScanningOK and BucketNo are applied; any other key
                        // is ignored. An item whose key is absent keeps its current Value, and the
                        // whole item list is then written.
                        foreach (KeyValuePair<string, int> item in dicValue)
                        {
                            if (item.Key == "BarcodeScanningOK")
                            {
                                BarcodeScanningOK.Value = item.Value;
                            }
                            if (item.Key == "BucketNo")
                            {
                                BucketNo.Value = item.Value;
                            }
                        }
                        // The request handle tells the writes apart as WriteBarcodeCodeScanningValue
                        // does: TransactionID + 1 for the bucket reset, + 2 for the flag reset and
                        // + 10 + the bucket number for the scan write. For example, TransactionID
                        // 100 with bucket 1 gives 111. The completion handler decodes it.
                        ISubGroupBarcodeCodeScanning.AsyncWrite(
                            ISubGroupBarcodeCodeScanning.DeviceGroup.ListItems.ToArray(),
                            ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID +
                            (dicValue.Count > 1 ? dicValue["BucketNo"] + 10 : dicValue.ContainsKey("BucketNo") ? 1 : 2));
                    }
                });
                // This continuation runs only when the task faults, for example when the
                // dictionary has two entries but no BucketNo key. It restores the flag so later
                // writes are accepted again, and it logs the task's AggregateException.
                task.ContinueWith(t =>
                {
                    isBarcodeCodeScanning = true;
                    Log.GetIns().WriteErrorLog(t.Exception, LogType.Fatal);
                }, TaskContinuationOptions.OnlyOnFaulted);
                // Start hands the task to the default scheduler. The method returns before the
                // one-second wait and the write have happened.
                task.Start();
            }
            catch (Exception ex)
            {
                //强制重置
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }

        /// <summary>
        /// 扫描条码 写入 桶号 和 扫描完成旗标 后结果
        /// </summary>
        /// <param name="ItemValues">反馈</param>
        /// <param name="requestHandle">请求句柄</param>
        void ISubGroupBarcodeCodeScanning_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Setting the flag first frees the write slot. The retry calls below depend on
                // this, because WirteBarcodeCodeScanning drops calls while the flag is false.
                isBarcodeCodeScanning = true;
                int handle;
                // If requestHandle does not parse as an integer, handle stays 0. That matches +1
                // or +2 only when TransactionID is -1 or -2, so otherwise the result is handled as
                // a scan write. A null requestHandle throws here and is caught below.
                int.TryParse(requestHandle.ToString(), out handle);
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    //写入反馈 桶号和扫描完成旗标 成功
                    arrLog = new ArrayList();
                    arrLog.Add("写入扫描旗标成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, "Barcode");
                    // Decoding compares against the group's current TransactionID, so it relies on
                    // that value being the same as when the write was issued.
                    if (handle == ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1)
                    {
                        //桶号复位成功
                        arrLog = new ArrayList();
                        arrLog.Add("桶号复位成功  Bucket");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, "Barcode");
                        if (scanResetBucketNoComplete != null)
                        {
                            // scanResetBucketNoComplete, scanResetFlagComplete and
                            // scanWriteComplete are each raised only on success and only when a
                            // subscriber is attached. A failure raises none of them and retries
                            // the write instead.
                            scanResetBucketNoComplete();
                        }
                    }
                    else if (handle == ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2)
                    {
                        //扫描完成旗标复位成功
                        arrLog = new ArrayList();
                        arrLog.Add("扫描完成旗标复位成功 Scan");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, "Barcode");
                        if (scanResetFlagComplete != null)
                        {
                            scanResetFlagComplete();
                        }
                    }
                    else
                    {
                        //写入桶号和扫描完成旗标成功
                        arrLog = new ArrayList();
                        arrLog.Add("扫描成功，写入桶号和扫描完成旗标成功 Scan Bucket");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, "Barcode");
                        // Any handle other than +1 or +2 ends up here. On success the bucket
                        // number encoded in the handle is not used.
                        if (scanWriteComplete != null)
                        {
                            scanWriteComplete();
                        }
                    }
                }
                else
                {
                    //写入反馈 桶号和扫描完成旗标 失败
                    arrLog = new ArrayList();
                    arrLog.Add("写入扫描旗标失败");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Communication, "Barcode");
                    // On failure the same kind of write is reissued through
                    // WirteBarcodeCodeScanning, which waits one second before sending. Nothing
                    // limits these retries, so a write that keeps failing is resent about once a
                    // second.
                    if (handle == ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1)
                    {
                        Dictionary<string, int> dicValue = new Dictionary<string, int>();
                        dicValue.Add("BucketNo", 0);
                        WirteBarcodeCodeScanning(dicValue);
                    }
                    else if (handle == ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2)
                    {
                        Dictionary<string, int> dicValue = new Dictionary<string, int>();
                        dicValue.Add("BarcodeScanningOK", 0);
                        WirteBarcodeCodeScanning(dicValue);
                    }
                    else
                    {
                        Dictionary<string, int> dicValue = new Dictionary<string, int>();
                        dicValue.Add("BarcodeScanningOK", 1);
                        // The bucket number is recovered by reversing the encoding. With
                        // TransactionID 100 and handle 111, 111 - 10 - 100 gives bucket 1. The
                        // retry always sends BarcodeScanningOK as 1, whatever the first call held.
                        dicValue.Add("BucketNo", handle - 10 - ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID);
                        WirteBarcodeCodeScanning(dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                //强制重置
                isBarcodeCodeScanning = true;
                // Restoring the flag here keeps a thrown exception, such as one from a null
                // requestHandle, from blocking every later barcode write.
                Log.GetIns().WriteErrorLog(ex, LogType.Fatal);
            }
        }
        #endregion
    }
}
