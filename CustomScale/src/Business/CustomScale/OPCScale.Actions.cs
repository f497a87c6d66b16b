/*
 * Builds OPC item values for the PLC and starts asynchronous group writes for formula setpoints,
 * pause, auto/manual, alarm, measuring flags, the measuring-complete mark, measured values,
 * barcode scanning and per-bucket break, drop and clear commands. It also starts conduit weighing
 * reads and raises DataUpLoad. Most writers follow one pattern: log the start, clear a
 * per-operation bool field, fill item values, call AsyncWrite with a transaction id, and log the
 * end. If an exception is caught, they set that bool field to true. Every method reassigns the
 * shared arrLog field before each log call. Some writers start a countdown object just before
 * AsyncWrite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using CustomScale.Business.Common.SystemManage;

using Common;
using CustomScale.Business.CustomModel;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using DeviceServiceEx;
using DeviceServiceEx.Device;

namespace CustomScale.Business.CustomScale
{
    public partial class OPCScale
    {
        #region

        /// <summary>
        /// 暂停线路
        /// </summary>
        /// <param name="Value"></param>
        public delegate void ConnectionEventArgs(bool Value);

        /// <summary>
        /// 数据上传
        /// </summary>
        /// <param name="dicValue"></param>
        public delegate void DataUpLoadEventArgs(Dictionary<int, double> dicValue);

        /// <summary>
        /// 保存参数
        /// </summary>
        /// <param name="systemSettingType"></param>
        public delegate void SaveParameterActionEventArgs(SystemSettingTypeEnum systemSettingType);

        /// <summary>
        /// 自动与手动
        /// </summary>
        public delegate void DeviceActionEventArgs();

        /// <summary>
        /// Carries the bool that was written and the manual measuring signal it was written to,
        /// matching the two parameters of WriteManualMeasuringSignal.
        /// </summary>
        public delegate void ManualMeasuringSignalWriteCompleteEventArgs(bool value, ManualMeasuringSignal ManualMeasuringSignal);

        /// <summary>
        /// 新参数
        /// </summary>
        /// <param name="RealTimeTag"></param>
        /// <param name="dicValue"></param>
        public delegate void RealTimeValueEventArgs(string RealTimeTag, Dictionary<int, bool> dicValue);

        /// <summary>
        /// 获取参数值Bool类型
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue"></param>
        public delegate void GetBoolenValueEventArgs(SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue);

        /// <summary>
        /// 获取参数值Double类型
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue"></param>
        public delegate void GetDoubleValueEventArgs(SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue);

        #endregion

        #region 打印
        
        /// <summary>
        /// 写入配方数据，打印
        /// </summary>
        /// <param name="listBucketFormulas"></param>
        /// <param name="ManualMeasuringFlag"></param>
        private void WriteFormulaData(List<FormulaDetailModel> listBucketFormulas, int ManualMeasuringFlag)
        {
            // The nested loops read the field this.listBucketFormulas, not the parameter of the
            // same name; the parameter is only handed to DountdownFormula.Start. Any exception
            // before or during AsyncWrite goes to the catch, which sets isFormulaWrite to true.
            try
            {
                // arrLog collects one line per formula row and is written out once after the loop.
                arrLog = new ArrayList();

                #region 写入配方数据

                // Clears the group first, so an item whose name matches no formula row's ConduitNo
                // keeps its reset value and is still sent, because the whole item list is written
                // later.
                IOPCGroupFormula.ResetDeviceGroupValue(); //重置数据

                // For each formula row, every value type is matched to the first item of that Type
                // whose Name equals the row's ConduitNo. The break stops at that first match, so a
                // duplicate name in the group is never filled.
                foreach (FormulaDetailModel fm in this.listBucketFormulas)
                {
                    //设定值
                    foreach (Item i in IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "SetValue"))
                    {
                        if (fm.ConduitNo == i.Name)
                        {
                            // Scales to a fixed-point integer using the item's DecimalDigit. For
                            // example, SetValue 12.345 with DecimalDigit 2 gives 1234.5, and
                            // Math.Floor makes it 1234. Floor rounds negative values down, so -1.5
                            // becomes -2.
                            i.Value = Math.Floor(fm.SetValue * (decimal)Math.Pow(10, i.DecimalDigit));
                            break;
                        }
                    }

                    //二段速
                    foreach (Item i in IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Speed2"))
                    {
                        if (fm.ConduitNo == i.Name)
                        {
                            // Uses the same scaling as the set value. Speed2 3.7 with DecimalDigit
                            // 1 becomes 37.
                            i.Value = Math.Floor(fm.Speed2 * (decimal)Math.Pow(10, i.DecimalDigit));
                            break;
                        }
                    }

                    //三段速
                    foreach (Item i in IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Speed3"))
                    {
                        if (fm.ConduitNo == i.Name)
                        {
                            // Speed3 is scaled and floored the same way, so it drops any digits
                            // beyond DecimalDigit.
                            i.Value = Math.Floor(fm.Speed3 * (decimal)Math.Pow(10, i.DecimalDigit));
                            break;
                        }
                    }

                    //寸动
                    foreach (Item i in IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Inch"))
                    {
                        if (fm.ConduitNo == i.Name)
                        {
                            // Inch is scaled by 10^DecimalDigit and floored. With DecimalDigit 0,
                            // 2.9 becomes 2.
                            i.Value = Math.Floor(fm.Inch * (decimal)Math.Pow(10, i.DecimalDigit));
                            break;
                        }
                    }

                    //落差
                    foreach (Item i in IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Drop"))
                    {
                        if (fm.ConduitNo == i.Name)
                        {
                            // Drop is scaled the same way. A DecimalDigit of 3 turns 0.0125 into
                            // 12.
                            i.Value = Math.Floor(fm.Drop * (decimal)Math.Pow(10, i.DecimalDigit));
                            break;
                        }
                    }

                    //溢出值
                    foreach (Item i in IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Excess"))
                    {
                        if (fm.ConduitNo == i.Name)
                        {
                            // The Excess item is filled from UpperLimit, not from a field named
                            // Excess.
                            i.Value = Math.Floor(fm.UpperLimit * (decimal)Math.Pow(10, i.DecimalDigit));
                            break;
                        }
                    }

                    // Logs the unscaled decimal values of the row as they were before flooring,
                    // together with its work order, batch and conduit number.
                    arrLog.Add(string.Format("设定值:{0},二段速:{1},三段速:{2}，寸动:{3}落差:{4}，上限:{5},工单编号:{6},批次:{7},管道号:{8} send",
                        fm.SetValue, fm.Speed2, fm.Speed3, fm.Inch, fm.Drop, fm.UpperLimit, fm.WorkOrderNo, fm.CurrentBatch, fm.ConduitNo));
                }

                // The flag is logged whatever its value, even when it is zero and not written
                // below.
                arrLog.Add(string.Format("计量旗标：{0}", ManualMeasuringFlag));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.业务, IDeviceChannel.Name + IDeviceChannel.LineNo);

                // Items of type ManualMeasuringFlag are only set when the flag is positive. For
                // zero or a negative flag they keep the value given by ResetDeviceGroupValue.
                if(ManualMeasuringFlag > 0)
                {
                    foreach (Item i in IOPCGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "ManualMeasuringFlag"))
                    {
                        i.Value = ManualMeasuringFlag;
                    }
                }
                #endregion

                // Cleared before the write. Only the catch below sets it back to true.
                isFormulaWrite = false;

                arrLog = new ArrayList();
                arrLog.Add("开始写入配方数据");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.业务, IDeviceChannel.Name + IDeviceChannel.LineNo); 

                //倒计时写入处理完成标记
                DountdownFormula.Start(listBucketFormulas, ManualMeasuringFlag);

                // The flag is added to the group's base transaction id. A base of 100 with flag 2
                // gives 102, and flag 0 gives 100.
                IOPCGroupFormula.AsyncWrite(IOPCGroupFormula.DeviceGroup.ListItems.ToArray(), IOPCGroupFormula.DeviceGroup.TransactionID + ManualMeasuringFlag);

                arrLog = new ArrayList();
                arrLog.Add("写入配方数据结束");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.业务, IDeviceChannel.Name + IDeviceChannel.LineNo);
            }
            catch (Exception e)
            {
                // Any exception in the block ends here, including one from the scaling or from
                // AsyncWrite.
                isFormulaWrite = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        #region
        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="value"></param>
        public void PauseAction(bool value)
        {
            #region
            try
            {
                // Unlike several methods below, the pause logs pass the channel name plus line
                // number as the log's third argument.
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始写入暂停值{0}", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC, IDeviceChannel.Name + IDeviceChannel.LineNo);            
            
                // Cleared before the write. Only the catch sets it to true.
                isPause = false;

                // Every item in the pause group gets the same string, "1" for true and "0" for
                // false.
                IOPCGroupPause.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");

                //写在最后一位，读取到最后一位值，说明全部写完
                IOPCGroupPause.AsyncWrite(IOPCGroupPause.DeviceGroup.ListItems.ToArray(), value ? IOPCGroupPause.DeviceGroup.TransactionID : IOPCGroupPause.DeviceGroup.TransactionID + 1);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 写入暂停值{0}结束", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC, IDeviceChannel.Name + IDeviceChannel.LineNo);
            }
            catch (Exception e)
            {
                // Any exception in the pause write is logged, and isPause becomes true.
                isPause = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
            #endregion
        }
        #endregion

        #region OPC动作
        /// <summary>
        /// 自动与手动
        /// </summary>
        /// <param name="value"></param>
        public void Auto_ManualAction(bool value)
        {
            try
            {
                // Zeroes every item first, so items named other than Auto or Manual are always
                // written as "0".
                IOPCGroupAuto_Manual.DeviceGroup.ListItems.ForEach(v => v.Value = "0");

                foreach (var v in IOPCGroupAuto_Manual.DeviceGroup.ListItems)
                {
                    // Auto and Manual are always written as opposites. true gives Auto "1" and
                    // Manual "0", and false gives Auto "0" and Manual "1".
                    switch (v.Name)
                    {
                        case "Auto":
                            v.Value = value ? "1" : "0";
                            break;
                        case "Manual":
                            v.Value = value ? "0" : "1";
                            break;
                    }
                }

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始自动信号{0}", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
 
                // Cleared before the write. Only the catch sets it to true.
                isAuto_Manual = false;

                //写在最后一位，读取到最后一位值，说明全部写完
                IOPCGroupAuto_Manual.AsyncWrite(IOPCGroupAuto_Manual.DeviceGroup.ListItems.ToArray(), value ? IOPCGroupAuto_Manual.DeviceGroup.TransactionID : IOPCGroupAuto_Manual.DeviceGroup.TransactionID + 1);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 自动信号{0}结束", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            }
            catch (Exception e)
            {
                // Set on any exception from the item updates, the logging or AsyncWrite.
                isAuto_Manual = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 报警
        /// </summary>
        /// <param name="value"></param>
        public void WriteAlarmAction(bool value)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始写入报警值{0}", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);

                // Cleared before the write. Only the catch sets it to true.
                isPCAlarm = false;

                // Every alarm item gets the same "1" or "0" string.
                IOPCGroupPCAlarm.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");

                //写在最后一位，读取到最后一位值，说明全部写完
                IOPCGroupPCAlarm.AsyncWrite(IOPCGroupPCAlarm.DeviceGroup.ListItems.ToArray(), value ? IOPCGroupPCAlarm.DeviceGroup.TransactionID : IOPCGroupPCAlarm.DeviceGroup.TransactionID + 1);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 写入报警值{0}结束", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            }
            catch (Exception e)
            {
                // Set to true when the alarm write throws.
                isPCAlarm = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 下一次计量旗标
        /// </summary>
        /// <param name="MeasuringFlag"></param>
        public void WriteNextMeasuringFlag(NextMeasuringEnum MeasuringFlag)
        {
            // The write runs on a BackgroundWorker, so the caller returns before AsyncWrite is
            // called.
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();

            // Exceptions are caught inside DoWork itself, so none reach RunWorkerCompleted as an
            // error.
            bw.DoWork += new DoWorkEventHandler
                (
                    delegate
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("写入下一次计量旗标{0}", (int)MeasuringFlag));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            
                            // Cleared inside the worker before the write. Only the catch inside
                            // the worker sets it to true.
                            isNextMeasuringFlag = false;

                            // The items get the enum's integer value itself, not a "1" or "0"
                            // string.
                            IOPCGroupNextMeasuringFlag.DeviceGroup.ListItems.ForEach(v => v.Value = (int)MeasuringFlag);

                            //倒计时写入'下一次计量旗标'完成标记
                            DountdownNextMeasuringFlag.Start((int)MeasuringFlag);
                            // The countdown is started just before the write. The enum's integer
                            // is added to the base transaction id, so a flag of 3 on base 100 uses
                            // 103.
                            IOPCGroupNextMeasuringFlag.AsyncWrite(IOPCGroupNextMeasuringFlag.DeviceGroup.ListItems.ToArray(), IOPCGroupNextMeasuringFlag.DeviceGroup.TransactionID + (int)MeasuringFlag);

                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("写入下一次计量旗标{0}结束", (int)MeasuringFlag));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
                        }
                        catch (Exception e)
                        {
                            isNextMeasuringFlag = true;
                            Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                        }
                    }
                );

            bw.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler
                (
                    delegate(Object send, RunWorkerCompletedEventArgs args)
                    {
                        // The worker disposes itself once DoWork has finished.
                        bw.Dispose();
                    }
                );

            // Starts DoWork on a thread-pool thread.
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// 写入手动计量信号值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="ManualMeasuringSignal"></param>
        public void WriteManualMeasuringSignal(bool value,ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                // Only one item is sent. The group item whose ClientHandle equals the enum's
                // integer value supplies the handle, and a fresh Item carries just that handle and
                // the value. If no item matches, the array's single entry is still null when it is
                // passed to AsyncWrite.
                Item[] items = new Item[1];
                foreach (Item i in IOPCGroupManualMeasuringSignal.DeviceGroup.ListItems)
                {
                    if (i.ClientHandle == (int)ManualMeasuringSignal)
                    {
                        items[0] = new Item();
                        items[0].ClientHandle = i.ClientHandle;
                        items[0].Value = value ? "1" : "0";

                        break;
                    }
                }

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始写入手动{0}信号{1}", ManualMeasuringSignal.ToString(), value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            
                // Cleared before the write. Only the catch sets it to true.
                isManualMeasuringSignal = false;

                // true uses the base transaction id and false uses base + 1.
                IOPCGroupManualMeasuringSignal.AsyncWrite(items, value ? IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID : IOPCGroupManualMeasuringSignal.DeviceGroup.TransactionID + 1);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 写入手动{0}信号{1}结束", ManualMeasuringSignal.ToString(), value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            }
            catch (Exception e)
            {
                // Set to true on any exception in building or writing the signal.
                isManualMeasuringSignal = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 写入当前负荷读取旗标
        /// </summary>
        /// <param name="value"></param>
        public void WriteCheckFlagAction(bool value)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始写入当前负荷读取旗{0}", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            
                // Cleared before the write. Only the catch sets it to true.
                isCurrentLoadReadFlag = false;

                // Every item in the current-load-read group gets "1" or "0".
                IOPCGroupCurrentLoadReadFlag.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");

                //倒计时写入'当前负荷读取'完成标记
                DountdownCurrentLoadReadFlag.Start(value);
                // The transaction id is the base for both true and false, unlike the pause and
                // alarm writes. Nothing is logged after the write here.
                IOPCGroupCurrentLoadReadFlag.AsyncWrite(IOPCGroupCurrentLoadReadFlag.DeviceGroup.ListItems.ToArray(), IOPCGroupCurrentLoadReadFlag.DeviceGroup.TransactionID);
            }
            catch (Exception e)
            {
                // Set to true when the read-flag write throws.
                isCurrentLoadReadFlag = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }

        }

        /// <summary>
        /// 写入当前计量值完成标志
        /// </summary>
        /// <param name="value"></param>
        public void WritePCMeasuringComplete(bool value)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始写入计量完成标记{0}", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            
                // Every item in the upload-complete group gets "1" or "0".
                IOPCGroupComputerUploadValueOK.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");

                // This write clears and, on failure, sets isSystemError, not a flag of its own.
                isSystemError = false;

                // true uses the base transaction id and false uses base + 1.
                IOPCGroupComputerUploadValueOK.AsyncWrite(IOPCGroupComputerUploadValueOK.DeviceGroup.ListItems.ToArray(), value ? IOPCGroupComputerUploadValueOK.DeviceGroup.TransactionID : IOPCGroupComputerUploadValueOK.DeviceGroup.TransactionID + 1);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 写入计量完成标记{0}结束", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            }
            catch (Exception e)
            {
                // Set to true on any exception in this write.
                isSystemError = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 写入计量数据
        /// </summary>
        /// <param name="dicValue"></param>
        public void WriteMeasuringValue(Dictionary<string, double> dicValue)
        {
            try
            {
                // The array has one slot per dictionary entry. Slot i is filled from the key and
                // value at position i, and Dictionary enumerates Keys and Values in the same
                // order.
                Item[] items = new Item[dicValue.Count];

                for (int i = 0; i < dicValue.Keys.Count; i++)
                {
                    foreach (Item v in this.IOPCGroupComputerWriteValue.DeviceGroup.ListItems)
                    {
                        // A key with no item of the same Name leaves its slot null, and the null
                        // entry is still passed to AsyncWrite.
                        if (dicValue.Keys.ElementAt(i) == v.Name)
                        {
                            items[i] = new Item();
                            items[i].ClientHandle = v.ClientHandle;
                            // The double value is stored as is. No DecimalDigit scaling is applied
                            // here.
                            items[i].Value = dicValue.Values.ElementAt(i);
                            break;
                        }
                    }
                }

                // Cleared before the write. Only the catch sets it to true.
                isWriteMeasuringValue = false;

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC测量数据");

                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);

                // Uses the base transaction id. Nothing is logged after the write here.
                this.IOPCGroupComputerWriteValue.AsyncWrite(items, this.IOPCGroupComputerWriteValue.DeviceGroup.TransactionID);
            }
            catch (Exception e)
            {
                // Set to true on any exception while building or writing the values.
                isWriteMeasuringValue = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 扫码
        /// </summary>
        /// <param name="dicValue"></param>
        public void BarcodeCodeScanning(Dictionary<string, int> dicValue)
        {
            try
            {
                // Items are matched to the group by Name in the same positional way as in
                // WriteMeasuringValue. A key with no match leaves a null slot.
                Item[] items = new Item[dicValue.Count];

                for (int i = 0; i < dicValue.Keys.Count; i++)
                {
                    foreach (Item p in this.IOPCGroupBarcodeCodeScanning.DeviceGroup.ListItems)
                    {
                        if (dicValue.Keys.ElementAt(i) == p.Name)
                        {
                            items[i] = new Item();
                            items[i].ClientHandle = p.ClientHandle;
                            items[i].Value = dicValue.Values.ElementAt(i);
                            break;
                        }
                    }
                }

                // str is only used in the logs. It stays empty when none of the cases below
                // applies.
                string str = "";

                // The default transaction id is the base. It stays the base for an empty
                // dictionary or a single key other than BucketNo or BarcodeScanningOK.
                int tId = this.IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID;

                // Several keys mean a combined scan. With BucketNo the id is base + BucketNo + 10,
                // so base 100 and bucket 3 give 113. Without BucketNo it stays at the base.
                if (dicValue.Count > 1)
                {
                    str = "Scan Bucket";

                    if (dicValue.ContainsKey("BucketNo"))
                    {
                        tId = this.IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + dicValue["BucketNo"] + 10;
                    }
                    else
                    {
                        tId = this.IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID;
                    }
                }
                else if (dicValue.ContainsKey("BucketNo"))
                {
                    // BucketNo alone always uses base + 1, whatever the bucket number.
                    str = "Bucket";

                    tId = this.IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 1;
                }
                else if (dicValue.ContainsKey("BarcodeScanningOK"))
                {
                    // BarcodeScanningOK alone uses base + 2.
                    str = "Scan";

                    tId = this.IOPCGroupBarcodeCodeScanning.DeviceGroup.TransactionID + 2;
                }

                arrLog = new ArrayList();
                arrLog.Add(string.Format("开始写入扫描旗标{0}", str));
                // These logs go under the "Barcode" name, not the channel name.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC, "Barcode");
            
                // Cleared before the write. Only the catch sets it to true.
                isBarcodeCodeScanning = false;

                this.IOPCGroupBarcodeCodeScanning.AsyncWrite(items, tId);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("写入扫描旗标{0}结束", str));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC, "Barcode");
            }
            catch (Exception e)
            {
                // Set to true on any exception in matching, the id choice or the write.
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 破包
        /// </summary>
        /// <param name="BucketNo"></param>
        public void PackageBrokenAction(ulong BucketNo)
        {
            try
            {
                // Resets the group so that only the buckets named in this call are written as 1
                // and every other PackageBroken item goes out at its reset value.
                IOPCGroupPackageBroken.ResetDeviceGroupValue();

                arrLog = new ArrayList();
                arrLog.Add(string.Format("开始破包{0}", BucketNo));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            
                // Cleared before the write. Only the catch sets it to true.
                isPackageBroken = false;

                // Each value yielded by GetBigIntegerBit for BucketNo is matched to the first
                // PackageBroken item whose Name parses to that integer. A Name that is not numeric
                // makes Convert.ToInt32 throw, and the catch handles it.
                foreach (var bit in GetBigIntegerBit(BucketNo))
                {
                    //破包
                    foreach (Item i in IOPCGroupPackageBroken.DeviceGroup.ListItems.Where(t => t.Type == "PackageBroken"))
                    {
                        if (bit == Convert.ToInt32(i.Name))
                        {
                            i.Value = 1;
                            break;
                        }
                    }
                }

                // The whole group is sent with base + 1 as the transaction id.
                IOPCGroupPackageBroken.AsyncWrite(IOPCGroupPackageBroken.DeviceGroup.ListItems.ToArray(), IOPCGroupPackageBroken.DeviceGroup.TransactionID + 1);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("结束破包{0}", BucketNo));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            }
            catch (Exception e)
            {
                // Set to true on any exception in the reset, the matching or the write.
                isPackageBroken = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 进料（单称）
        /// </summary>
        /// <param name="BucketNo"></param>
        public void DropBucketAction(ulong BucketNo)
        {
            try
            {
                // Resets the group so that only the matched DropBucket items are set to 1 in this
                // write.
                IOPCGroupDropBucket.ResetDeviceGroupValue();

                arrLog = new ArrayList();
                arrLog.Add(string.Format("开始投料{0}", BucketNo));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);

                // "Bucket" is removed from each item name before parsing, so an item named
                // "Bucket3" matches the value 3.
                foreach (var bit in GetBigIntegerBit(BucketNo))
                {
                    //投料
                    foreach (Item i in IOPCGroupDropBucket.DeviceGroup.ListItems.Where(t => t.Type == "DropBucket"))
                    {
                        if (bit == Convert.ToInt32(i.Name.Replace("Bucket", "")))
                        {
                            i.Value = 1;
                            break;
                        }
                    }
                }

                // The whole drop group is sent with base + 1. No in-progress flag is cleared in
                // this method before the write.
                IOPCGroupDropBucket.AsyncWrite(IOPCGroupDropBucket.DeviceGroup.ListItems.ToArray(), IOPCGroupDropBucket.DeviceGroup.TransactionID + 1);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("结束投料{0}", BucketNo));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            }
            catch (Exception e)
            {
                isPackageBroken = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 清料
        /// </summary>
        /// <param name="BucketNo"></param>
        public void ClearPackageAction(ulong BucketNo)
        {
            try
            {
                // Resets the group so that earlier clear requests are not resent.
                IOPCGroupClearPackage.ResetDeviceGroupValue();

                arrLog = new ArrayList();
                arrLog.Add(string.Format("开始清料 {0}", BucketNo));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            
                // Cleared before the write. Only the catch sets it to true.
                isClearPackage = false;

                foreach (var bit in GetBigIntegerBit(BucketNo))
                {
                    //清料
                    foreach (Item i in IOPCGroupClearPackage.DeviceGroup.ListItems.Where(t => t.Type == "ClearPackage"))
                    {
                        // Item names here are offset by 10 from the yielded values, so the value 3
                        // sets the item named "13".
                        if ((bit+10) == Convert.ToInt32(i.Name))
                        {
                            i.Value = 1;
                            break;
                        }
                    }
                }

                // The whole clear group is sent with base + 1 as the transaction id.
                IOPCGroupClearPackage.AsyncWrite(IOPCGroupClearPackage.DeviceGroup.ListItems.ToArray(), IOPCGroupClearPackage.DeviceGroup.TransactionID + 1);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("结束清料 {0}", BucketNo));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            }
            catch (Exception e)
            {
                // Set to true on any exception in the clear write.
                isClearPackage = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        #region 读取管道计量数据

        /// <summary>
        /// 读取自动计量数据
        /// </summary>
        /// <param name="BucketNo"></param>
        public void ReadMeasuringValue(int BucketNo)
        {
            try
            {
                // BucketNo is 1-based. With four groups, bucket 4 reads index 3 and bucket 5 is
                // skipped. A BucketNo of 0 or less passes this check, and the negative index
                // throws; the catch logs it.
                if (IOPCGroupConduitWeighing.Count() >= BucketNo)
                {
                    // The bucket number is passed as AsyncRead's second argument, with null as the
                    // first.
                    IOPCGroupConduitWeighing[BucketNo - 1].AsyncRead(null, BucketNo);
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 数据上传
        /// </summary>
        private void OnDataUpLoad(Dictionary<int, double> dItemValues)
        {
            try
            {
                // Subscribers are called on a worker thread, so the caller does not wait for them.
                BackgroundWorker bw = null;

                bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler
                (
                    delegate(Object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // With no subscribers, nothing is raised.
                            if (DataUpLoad != null)
                            {
                                DataUpLoad(dItemValues);
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception thrown by a subscriber is logged here and does not
                            // reach the caller.
                            Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                        }
                    }
                );

                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler
                (
                    delegate(Object send, RunWorkerCompletedEventArgs args)
                    {
                        // Disposes the worker once the subscribers have returned.
                        bw.Dispose();
                    }
                );
                bw.RunWorkerAsync();
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        #region 请求传输握手
        /// <summary>
        /// PLC请求传输握手
        /// </summary>
        /// <param name="value"></param>
        public void PLCRepuestRequestDataUploadAction(bool value)
        {
            // The handshake call runs on a BackgroundWorker, so the caller does not block on it.
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();

            bw.DoWork += new DoWorkEventHandler
                (
                    delegate
                    {
                        try
                        {
                            //接收
                            if (value)
                            {
                                IPLCRepuestHandshakeDataUpload.ReceiveON();
                            }
                            //断开
                            else
                            {
                                IPLCRepuestHandshakeDataUpload.ReceiveOFF();
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception from ReceiveON or ReceiveOFF is only logged.
                            Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                        }
                    }
                );

            bw.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler
                (
                    delegate(Object send, RunWorkerCompletedEventArgs args)
                    {
                        // Disposes the worker after the handshake call finishes.
                        bw.Dispose();
                    }
                );

            // Starts the handshake work on a thread-pool thread and returns right away.
            bw.RunWorkerAsync();
        }
        #endregion
    }
}
