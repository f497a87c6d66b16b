/*
 * Writes control values from the PC to device item groups, and starts a weight read, all away from
 * the calling thread. Each write method takes the same path: on a BackgroundWorker it logs a start
 * line, clears its own is… flag, fills in Item values and calls AsyncWrite on its group. The
 * transaction ID it passes is offset from the group's base ID to show which value was written. It
 * then logs an end line; if any step throws, it sets the flag back to true and logs the error.
 * Every log call first replaces the shared arrLog field with a new list. The completion handler
 * disposes the worker, and the auto/manual write also raises DeviceActionEvent there.
 */
using CustomScale.Business.Common;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;
using DriverServiceEx;
using DriverServiceEx.Device;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Log = global::Common.Log;

namespace CustomScale.Business.CustomScale
{
    public partial class VanScale
    {

        #region 下一次计量旗标
        /// <summary>
        /// 写入下一次测量 模式旗标
        /// </summary>
        /// <param name="MeasuringFlag"></param>
        private void WriteNextMeasuringFlagValue(SystemEnum.NextMeasuringEnum MeasuringFlag)
        {
            // The write runs on a thread-pool worker, so the caller returns at once. The caller
            // gets no result and sees a failure only through the error log and the restored flag.
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += delegate(object send, DoWorkEventArgs args)
            {
                try
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("写入下一次计量旗标{0}", (int)MeasuringFlag));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC);
                    // The flag is cleared before any item is built or written. If any later step
                    // throws, the catch sets it back to true.
                    isNextMeasuringFlag = false;
                    // Every item in the group gets the same value, the flag's numeric value as a
                    // short. For example, a flag whose value is 2 writes (short)2 to each item.
                    Item[] arrItem = ISubGroupNextMeasuringFlag.DeviceGroup.ListItems.Select(v => new Item { ClientHandle = v.ClientHandle, Value = (short)MeasuringFlag }).ToArray();
                    // The countdown starts before AsyncWrite is called, so it is already running
                    // even if the write call then throws.
                    DountdownNextMeasuringFlag.Start((int)MeasuringFlag);
                    // The transaction ID is the group's base ID plus the flag value, so each flag
                    // value gets its own ID. For example, base 100 and flag 2 give 102.
                    ISubGroupNextMeasuringFlag.AsyncWrite(arrItem, ISubGroupNextMeasuringFlag.DeviceGroup.TransactionID + (int)MeasuringFlag);
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("写入下一次计量旗标{0}结束", (int)MeasuringFlag));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC);
                }
                catch (Exception ex)
                {
                    //还原
                    isNextMeasuringFlag = true;
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Business);
                }
            };

            bgw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
            {
                bgw.Dispose();
            };
            //启动工作者线程(开始异步操作)
            bgw.RunWorkerAsync();
        }

        #endregion


        #region 手动信号
        /// <summary>
        /// 写入手动进槽信号
        /// </summary>
        private void WriteManualMeasuringSignalValue(bool value, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += delegate(object send, DoWorkEventArgs args)
            {
                try
                {                    
                    // Only one item is sent. It is the group item whose ClientHandle equals the
                    // numeric value of the requested signal enum, and the search stops at the
                    // first match.
                    Item[] arrItem = new Item[1];
                    foreach (var item in ISubGroupManualMeasuringSignal.DeviceGroup.ListItems)
                    {
                        if (item.ClientHandle == (int)ManualMeasuringSignal)
                        {
                            arrItem[0] = new Item();
                            arrItem[0].ClientHandle = item.ClientHandle;
                            // The signal is written as the string "1" for true and "0" for false,
                            // not as a bool.
                            arrItem[0].Value = value ? "1" : "0";
                            break;
                        }
                    }

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 开始写入手动{0}信号{1}", ManualMeasuringSignal.ToString(), value));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC);

                    isManualMeasuringSignal = false;
                    // true is written with the base transaction ID and false with base + 1, so the
                    // two states can be told apart by ID.
                    ISubGroupManualMeasuringSignal.AsyncWrite(arrItem, value ? ISubGroupManualMeasuringSignal.DeviceGroup.TransactionID : ISubGroupManualMeasuringSignal.DeviceGroup.TransactionID + 1);

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 写入手动{0}信号{1}结束", ManualMeasuringSignal.ToString(), value));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC);
                }
                catch (Exception ex)
                {
                    //还原
                    isManualMeasuringSignal = true;
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Business);
                }
            };

            bgw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
            {
                bgw.Dispose();
            };
            //启动工作者线程(开始异步操作)
            bgw.RunWorkerAsync();
        }

        #endregion


        #region 扫描信号


        #region 写入扫描旗标
        /// <summary>
        /// 写入扫描信息
        /// </summary>
        /// <param name="dicValue"></param>
        public void WriteBarcodeCodeScanningValue(Dictionary<string, int> dicValue)
        {
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += delegate(object send, DoWorkEventArgs args)
            {
                try
                {
                    // Builds one Item per dictionary entry, each matched to a group item with the
                    // same Name. Keys.ElementAt(i) and Values.ElementAt(i) enumerate the same
                    // Dictionary in the same order, so each key is paired with its own value.
                    Item[] arrItem = new Item[dicValue.Count];
                    for (int i = 0; i < dicValue.Keys.Count; i++)
                    {
                        foreach (var item in ISubGroupBarcodeCodeScanning.DeviceGroup.ListItems)
                        {
                            if (dicValue.Keys.ElementAt(i) == item.Name)
                            {
                                arrItem[i] = new Item();
                                arrItem[i].ClientHandle = item.ClientHandle;
                                arrItem[i].Value = dicValue.Values.ElementAt(i);
                                break;
                            }
                        }
                    }


                    // The log name and transaction ID depend on which keys were sent. Several keys
                    // including BucketNo give base + BucketNo + 10 (BucketNo 3 gives base + 13),
                    // and several keys without it keep the base ID. A lone BucketNo gives base + 1
                    // and a lone BarcodeScanningOK gives base + 2. Any other single key keeps the
                    // base ID and an empty name.
                    string strName = "";
                    int writeValueTransactionID = ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID;
                    if (dicValue.Count > 1)
                    {
                        strName = "Scan Bucket";
                        if (dicValue.ContainsKey("BucketNo"))
                        {
                            writeValueTransactionID = ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + dicValue["BucketNo"] + 10;
                        }
                        else
                        {
                            writeValueTransactionID = ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID;
                        }
                    }
                    else
                    {
                        if (dicValue.ContainsKey("BucketNo"))
                        {
                            strName = "Bucket";
                            writeValueTransactionID = ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1;
                        }
                        else if (dicValue.ContainsKey("BarcodeScanningOK"))
                        {
                            strName = "Scan";
                            writeValueTransactionID = ISubGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2;
                        }
                    }


                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("开始写入扫描旗标{0}", strName));
                    // Scan-flag log lines carry the extra "Barcode" argument, which the other
                    // writes in this class do not pass.
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC, "Barcode");

                    // Cleared only after the items and transaction ID have been worked out, so an
                    // exception while matching names also reaches the catch that restores it.
                    isBarcodeCodeScanning = false;
                    ISubGroupBarcodeCodeScanning.AsyncWrite(arrItem, writeValueTransactionID);

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("写入扫描旗标{0}结束", strName));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC, "Barcode");
                }
                catch (Exception ex)
                {
                    //还原
                    isBarcodeCodeScanning = true;
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Business);
                }
            };

            bgw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
            {
                bgw.Dispose();
            };
            //启动工作者线程(开始异步操作)
            bgw.RunWorkerAsync();
        }
        #endregion
        #endregion

        #region 报警信号
        /// <summary>
        /// 写入PC报警值
        /// </summary>
        /// <param name="value"></param>
        private void WritePCAlarmValue(bool value)
        {
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += delegate(object send, DoWorkEventArgs args)
            {
                try
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 开始写入报警值{0}", value));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC);

                    isPCAlarm = false;
                    // Sets the same "1"/"0" string on every item in the group's own list, then
                    // sends that whole list. true uses the base transaction ID and false uses base
                    // + 1.
                    ISubGroupPCAlarm.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");
                    ISubGroupPCAlarm.AsyncWrite(ISubGroupPCAlarm.DeviceGroup.ListItems.ToArray(), value ? ISubGroupPCAlarm.DeviceGroup.TransactionID : ISubGroupPCAlarm.DeviceGroup.TransactionID + 1);

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 写入报警值{0}结束", value));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC);
                }
                catch (Exception ex)
                {
                    //还原
                    isPCAlarm = true;
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Business);
                }
            };

            bgw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
            {
                bgw.Dispose();
            };
            //启动工作者线程(开始异步操作)
            bgw.RunWorkerAsync();

        }

        #endregion

        /// <summary>
        /// 写入自/手动
        /// </summary>
        private void WriteAuto_ManualValue(bool value)
        {
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += delegate(object send, DoWorkEventArgs args)
            {
                try
                {
                    // Every item is first reset to "0", so any item whose handle is neither 1 nor
                    // 2 is always written as "0".
                    ISubGroupAuto_Manual.DeviceGroup.ListItems.ForEach(v => v.Value = "0");
                    foreach (Item item in ISubGroupAuto_Manual.DeviceGroup.ListItems)
                    {
                        // Handle 1 (auto) takes the value and handle 2 (manual) takes its inverse.
                        // For example, true writes 1 = "1" and 2 = "0", and false writes 1 = "0"
                        // and 2 = "1".
                        switch (item.ClientHandle)
                        {
                            //自动
                            case 1: item.Value = value ? "1" : "0";
                                break;
                            //手动
                            case 2: item.Value = value ? "0" : "1";
                                break;
                            default: break;
                        }
                    }

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 开始自动信号{0}", value));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC);

                    isAuto_Manual = false;
                    // true is sent with the base transaction ID and false with base + 1, matching
                    // the other bool writes.
                    ISubGroupAuto_Manual.AsyncWrite(ISubGroupAuto_Manual.DeviceGroup.ListItems.ToArray(), value ? ISubGroupAuto_Manual.DeviceGroup.TransactionID : ISubGroupAuto_Manual.DeviceGroup.TransactionID + 1);

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 自动信号{0}结束", value));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC);
                }
                catch (Exception ex)
                {
                    //还原
                    isAuto_Manual = true;
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Business);
                }
            };

            bgw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
            {
                // The event is raised in the completion handler, so subscribers run after DoWork
                // has finished, including when the write threw and the flag was restored.
                if (DeviceActionEvent != null)
                {
                    DeviceActionEvent();
                }
                bgw.Dispose();
            };
            //启动工作者线程(开始异步操作)
            bgw.RunWorkerAsync();
        }


        /// <summary>
        /// 写入暂停值
        /// </summary>
        /// <param name="value"></param>
        private void WritePauseValue(bool value)
        {
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += delegate(object send, DoWorkEventArgs args)
            {
                try
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 开始写入暂停值{0}", value));
                    // Pause log lines are tagged with the channel name followed by its line
                    // number.
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    isPause = false;
                    // Every item in the pause group gets the same "1"/"0" string before the whole
                    // list is sent. true uses the base transaction ID and false uses base + 1.
                    ISubGroupPause.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");
                    ISubGroupPause.AsyncWrite(ISubGroupPause.DeviceGroup.ListItems.ToArray(), value ? ISubGroupPause.DeviceGroup.TransactionID : ISubGroupPause.DeviceGroup.TransactionID + 1);

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 写入暂停值{0}结束", value));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OPC, IDeviceChannel.Name + IDeviceChannel.LineNo);
                }
                catch (Exception ex)
                {
                    //还原
                    isPause = true;
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Business);
                }
            };

            bgw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
            {
                bgw.Dispose();
            };
            //启动工作者线程(开始异步操作)
            bgw.RunWorkerAsync();
        }

        /// <summary>
        /// 读重量量器方法
        /// </summary>
        /// <param name="BucketNo"></param>
        private void ReadThread(int BucketNo)
        {
            // Uses its own thread at highest priority rather than a BackgroundWorker. The thread
            // ends as soon as AsyncRead returns or an error is logged.
            Thread thread = new Thread(() =>
            {
                try
                {
                    // BucketNo counts from 1, so bucket 1 reads element 0. The count check keeps
                    // the index inside the collection and null entries are skipped, so a bucket
                    // with no group does nothing.
                    if (ISubGroupConduitWeighing.Count() >= BucketNo && ISubGroupConduitWeighing[BucketNo - 1] != null)
                    {
                        // No items are given, and BucketNo itself is passed as the second argument
                        // of AsyncRead.
                        ISubGroupConduitWeighing[BucketNo - 1].AsyncRead(null, BucketNo);
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Business);
                }
            });

            thread.Priority = ThreadPriority.Highest;
            thread.Start();
        }

        #region 事件
        /// <summary>
        /// Delegate types that fix the parameter lists handlers of this class's events receive.
        /// Despite the EventArgs suffix, these are delegates, not EventArgs classes.
        /// </summary>
        public delegate void ConnectionEventArgs(bool Value);
        public delegate void DataUpLoadEventArgs(Dictionary<int, double> dicValue);
        public delegate void GetDoubleValueEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue);
        public delegate void GetBoolenValueEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue);
        public delegate void SaveParameterActionEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType);
        public delegate void DeviceActionEventArgs();
        public delegate void RealTimeValueEventArgs(string RealTimeTag, Dictionary<int, bool> dicValue);
        public delegate void ManualMeasuringSignalWriteCompleteEventArgs(bool value, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal);
        #endregion
    }
}
