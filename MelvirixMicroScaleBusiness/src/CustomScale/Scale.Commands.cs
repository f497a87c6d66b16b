/*
 * Sends commands to a device and handles its replies through driver groups: the reset handshake,
 * the pause and auto/manual groups, and saving and reading the scale's setting parameters for each
 * SystemSettingTypeEnum value. Each group is created on a background worker with
 * ISubServer.CreateGroup on IDeviceChannel, and its completion handlers are attached at that
 * moment. A save puts new values into the matching items of the group's ListItems by ClientHandle,
 * then sends the whole list with AsyncWrite, using the group's TransactionID as the request
 * handle. The driver later calls a completion handler, which counts the reply as good only when no
 * item has ResultID false, then logs and raises the matching E… event. The InitLoad methods must
 * finish creating a group before MSave… or MGetParameter use it; until then the group field is
 * null, and the call throws and is only logged. Every log entry builds a new ArrayList in the
 * shared arrLog field before writing it.
 */
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Melvirix.MicroScale.Business.CustomScale {
    partial class Scale {
        #region 系统复归
        /// <summary>
        /// 通道1，组3 异步写入事件回调
        /// </summary>
        /// <param name="ItemValues">点位信息</param>
        /// <param name="requestHandle">请求事件</param>
        private void ISubGroupPCControlReset_AsyncWriteComplete(Item[] ItemValues, object requestHandle) {
            // Completion of the reset write. It stops the reset countdown first, so the timeout
            // callback below does not also fire for a request that has already been answered.
            try {
                //计时停止
                DountdownPCControlReset.Stop();
                // Set on success and on failure alike, which marks the reset request as finished
                // whatever the outcome.
                isPCControlReset = true;
                //有误信号都为False
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0) {
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                    //回调
                    if (EControlResetCompete != null) {
                        // Subscribers are told only about a successful reset. Failures go to the
                        // else branch and never raise this event.
                        EControlResetCompete();
                    }
                }
                else {

                    // Failure path: logs the result and then calls MControlReset, so a rejected
                    // reset is issued again instead of being reported to subscribers.
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                    //重写
                    MControlReset();
                }

            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }

        /// <summary>
        /// 系统复归计时回调
        /// </summary>
        /// <param name="ActionEventArgs">事件传递参数</param>
        private void DountdownPCControlReset_TimeElapsedComplete(object[] ActionEventArgs) {
            // Runs when the reset countdown expires before any write completion stopped it. It
            // treats the silence as a failure and takes the same retry path as a rejected write.
            try {
                // Cleared to true before the retry, matching the write-complete handler, so both
                // endings of a reset request leave the flag in the same state.
                isPCControlReset = true;
                arrLog = new ArrayList();
                arrLog.Add("PC复归初始化所有点位 失败,超时");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                //重写
                MControlReset();
            } catch (Exception ex)
            { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }

        /// <summary>
        ///系统启动复归
        /// </summary>
        public void MSystemRestart() {
            // Starts the reset handshake. Nothing happens when the handshake object is null. The
            // caller learns of completion only through ESystemRestartCompete, which
            // IPCRequestHandshakeSystemReset_DeviceActionComplete raises.
            try {
                if (IPCRequestHandshakeSystemReset != null) {
                    // DeviceAction runs on a task so that a slow handshake does not block the
                    // caller. Exceptions inside the task are logged there, because the outer catch
                    // cannot see them once the task has started.
                    Task forTask = new Task(() => {
                        try {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 启动复归");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                            IPCRequestHandshakeSystemReset.DeviceAction();
                        } catch (Exception ex)
                        { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
                    });
                    // Task.Start puts the work on the default scheduler and returns at once.
                    // MSystemRestart returns before the handshake has run.
                    forTask.Start();
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }

        /// <summary>
        /// 设备握手信号动作完成事件
        /// </summary>
        /// <param name="ActionEventArgs">事件传递参数</param>
        private void IPCRequestHandshakeSystemReset_DeviceActionComplete(object ActionEventArgs) {
            // Handshake completion. It logs and forwards to ESystemRestartCompete without looking
            // at ActionEventArgs, so every completion the handshake reports is passed on as a
            // finished restart.
            try {
                arrLog = new ArrayList();
                arrLog.Add("PC 复归完成 Complete");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                if (ESystemRestartCompete != null) {
                    ESystemRestartCompete();
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }
        #endregion

        #region PC暂停。1为暂停。

        /// <summary>
        /// 初始化暂停组
        /// </summary>
        private void InitLoadPause() {
            // Creates the pause group on a BackgroundWorker thread. RunWorkerAsync returns at
            // once, so ISubGroupPause can still be null just after this method returns.
            try {
                using (BackgroundWorker mWorker = new BackgroundWorker()) {
                    mWorker.DoWork += (send, args) => {
                        try {
                            // The group is looked up by the name given here. Its write completions
                            // come back on ISubGroupPause_AsyncWriteComplete, which is attached
                            // straight after creation so no reply can arrive unhandled.
                            ISubGroupPause = ISubServer.CreateGroup(IDeviceChannel, "PCControlPause");
                            ISubGroupPause.AsyncWriteComplete += ISubGroupPause_AsyncWriteComplete;
                        } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
                    };
                    // The completion handler is empty. Errors in DoWork are caught and logged
                    // inside DoWork itself, so nothing reaches RunWorkerCompleted.
                    mWorker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) => { };
                    mWorker.RunWorkerAsync();
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }

        /// <summary>
        /// PC暂停
        /// </summary>
        public void MPause(bool value) {

            // isPause works as a gate. The method goes on only while it is true, and the
            // write-complete handler and the catch below both set it back to true.
            try {
                // A false flag is taken to mean that a pause write is still pending. The call is
                // logged and dropped, not queued.
                if (!isPause) {
                    arrLog = new ArrayList();
                    arrLog.Add("写入暂停值过程中........");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                    return;
                }
                // The task body is left as it stands.
                Task forTask = new Task(delegate () {
                    try {
                        //此位为状态位，不写入，不反馈
                        return;
                    } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
                });
                forTask.Start();
            } catch (Exception ex) {
                // On an exception the gate is reopened, so one failed call does not block later
                // pause requests.
                isPause = true;
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 暂停state 1:暂停;2:不暂停
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupPause_AsyncWriteComplete(Item[] ItemValues, object requestHandle) {
            // Reopens the pause gate as soon as any reply arrives, before the reply is checked, so
            // a failed write also releases it.
            try {
                isPause = true;
                int TransactionID;
                // The request handle is the group's TransactionID, boxed by the caller. If
                // ToString does not parse as an int, TryParse leaves TransactionID at 0.
                int.TryParse(requestHandle.ToString(), out TransactionID);
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0) {
                    // The log message depends on whether the reply's transaction ID equals the
                    // group's current TransactionID. A match logs the "True" message; anything
                    // else, including a parse result of 0, logs the "False" message. A failed
                    // reply logs nothing.
                    if (TransactionID == ISubGroupPause.DeviceGroup.TransactionID) {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 True 成功");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                    }
                    else {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 暂停 False 成功");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                    }
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }
        #endregion

        #region PC Auto/Maunal
        /// <summary>
        /// 初始化手自动切换组
        /// </summary>
        private void InitLoadAuto_Maual() {
            // Same pattern as InitLoadPause: the auto/manual group is created on a
            // BackgroundWorker thread and its write-complete handler is attached right away, so
            // the field may stay null for a short time after this returns.
            try {
                using (BackgroundWorker mWorker = new BackgroundWorker()) {
                    mWorker.DoWork += (send, args) => {
                        try {
                            ISubGroupAuto_Manual = ISubServer.CreateGroup(IDeviceChannel, "PCControlAuto_Manual");
                            ISubGroupAuto_Manual.AsyncWriteComplete += ISubGroupAuto_Manual_AsyncWriteComplete;
                        } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
                    };
                    mWorker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) => { };
                    mWorker.RunWorkerAsync();
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }

        /// <summary>
        /// 设备手自动切换
        /// </summary>
        public void MAuto_Maunal(bool value) {

            // isAuto_Manual gates calls the same way isPause does. While it is false the request
            // is logged as still in progress and dropped.
            try {
                if (!isAuto_Manual) {
                    arrLog = new ArrayList();
                    arrLog.Add("写入自动信号过程中........");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                    return;
                }
                // The task body is left as it stands.
                Task forTask = new Task(delegate () {
                    try {
                        return;
                    } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
                });
                forTask.Start();
            } catch (Exception ex) {
                // Reopens the gate after an exception, so later switch requests are accepted.
                isAuto_Manual = true;
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 手自动切换写入
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupAuto_Manual_AsyncWriteComplete(Item[] ItemValues, object requestHandle) {
            // The gate is reopened on every reply, good or bad. Only a fully successful reply is
            // logged; a failed one ends silently.
            try {
                isAuto_Manual = true;
                int TransactionID;
                // The parsed transaction ID is not used later in this handler.
                int.TryParse(requestHandle.ToString(), out TransactionID);
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0) {
                    arrLog = new ArrayList();
                    arrLog.Add("PC手自动切换 成功");
                    // This log call has no LogTypeName argument, unlike the other reply handlers
                    // here.
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General);
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }
        #endregion

        #region 保存参数
        /// <summary>
        /// 保存参数（布尔值参数）
        /// </summary>
        /// <param name="systemSettingType">参数类型</param>
        /// <param name="dicValue">参数</param>
        public void MSaveBoolenParameter(SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue) {
            // Saves on/off settings. Each key in dicValue is a ClientHandle, and its bool becomes
            // the string "1" or "0" on the matching item of the selected group. Then the whole
            // group is written. Keys that match no item are ignored. An empty dictionary still
            // writes the group with its current item values. Setting types without a case here do
            // nothing.
            try {
                Dictionary<int, object> Values = new Dictionary<int, object>();
                int ClientHandle;
                switch (systemSettingType) {
                    case SystemSettingTypeEnum.MachineType:
                        foreach (var itemClientHandle in dicValue.Keys) {
                            ClientHandle = itemClientHandle;
                            // Linear search of the group's items for the key. break stops at the
                            // first match, so if two items share a ClientHandle only the first one
                            // is updated.
                            foreach (var itemTemp in ISubGroupMachineType.DeviceGroup.ListItems) {
                                var itemItem = itemTemp;
                                if (ClientHandle == itemItem.ClientHandle) {
                                    // The value is a string. For example, {3: true, 5: false} sets
                                    // item 3 to "1" and item 5 to "0", and leaves every other item
                                    // as it was.
                                    itemItem.Value = dicValue[ClientHandle] == true ? "1" : "0";
                                    break;
                                }
                            }
                        }

                        //写操作
                        arrLog = new ArrayList();
                        arrLog.Add("写入机台类型开始");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        // Sends every item in the group, changed or not, with TransactionID as the
                        // request handle. AsyncWrite only starts the request. The "end" log line
                        // that follows marks that the request was issued; it does not mean the
                        // device confirmed it.
                        ISubGroupMachineType.AsyncWrite(ISubGroupMachineType.DeviceGroup.ListItems.ToArray(), (object)ISubGroupMachineType.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("写入机台类型结束");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        break;
                    // Uses the same steps as MachineType but on the blanking-way group. Its reply
                    // arrives through whatever handler that group was given when it was created.
                    case SystemSettingTypeEnum.BucketType:
                        foreach (var itemClientHandle in dicValue.Keys) {
                            ClientHandle = itemClientHandle;
                            foreach (var itemTemp in ISubGroupBlankingWay.DeviceGroup.ListItems) {
                                var itemItem = itemTemp;
                                if (ClientHandle == itemItem.ClientHandle) {
                                    itemItem.Value = dicValue[ClientHandle] == true ? "1" : "0";
                                    break;
                                }
                            }
                        }

                        //写操作
                        arrLog = new ArrayList();
                        arrLog.Add("写入桶下料方式开始");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        ISubGroupBlankingWay.AsyncWrite(ISubGroupBlankingWay.DeviceGroup.ListItems.ToArray(), (object)ISubGroupBlankingWay.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("写入桶下料方式结束");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        break;
                    // Uses the same steps on the empty-machine group.
                    case SystemSettingTypeEnum.EmptyMachine:
                        foreach (var itemClientHandle in dicValue.Keys) {
                            ClientHandle = itemClientHandle;
                            foreach (var itemTemp in ISubGroupEmptyMachine.DeviceGroup.ListItems) {
                                var itemItem = itemTemp;
                                if (ClientHandle == itemItem.ClientHandle) {
                                    itemItem.Value = dicValue[ClientHandle] == true ? "1" : "0";
                                    break;
                                }
                            }
                        }

                        //写操作
                        arrLog = new ArrayList();
                        arrLog.Add("写入空桶试机开始");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        ISubGroupEmptyMachine.AsyncWrite(ISubGroupEmptyMachine.DeviceGroup.ListItems.ToArray(), (object)ISubGroupEmptyMachine.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("写入空桶试机结束");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        break;
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }

        /// <summary>
        /// 保存参数（数值类型参数）
        /// </summary>
        /// <param name="systemSettingType">参数类型</param>
        /// <param name="dicValue">参数</param>
        public void MSaveDoubleParameter(SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue) {
            // Saves numeric settings. Each double is turned into a fixed-point integer with the
            // item's DecimalDigit before the whole group is written. If a conversion throws, the
            // catch logs it and no write is sent, even for keys converted before the failure.
            try {
                Dictionary<int, object> Values = new Dictionary<int, object>();
                int ClientHandle;
                switch (systemSettingType) {
                    case SystemSettingTypeEnum.VibrationOpen:
                        foreach (var itemClientHandle in dicValue.Keys) {
                            ClientHandle = itemClientHandle;
                            foreach (var itemTemp in ISubGroupVibrationOpen.DeviceGroup.ListItems) {
                                var itemItem = itemTemp;
                                if (ClientHandle == itemItem.ClientHandle) {
                                    // Scales by 10^DecimalDigit and rounds down. For example, 1.25
                                    // with DecimalDigit 2 gives 125, and -1.255 gives
                                    // floor(-125.5) = -126. A result outside -32768..32767 makes
                                    // Int16.Parse throw, and the cast to decimal throws for NaN or
                                    // infinity; both end in the outer catch.
                                    itemItem.Value = Int16.Parse(Math.Floor((decimal)dicValue[ClientHandle] * (decimal)(Math.Pow(10, itemItem.DecimalDigit))).ToString());
                                    break;
                                }
                            }
                        }

                        //写操作
                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动开时间开始");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        // Writes the whole vibration-open group. Its result comes back through
                        // ISubGroupVibrationOpen_AsyncWriteComplete, which raises
                        // ESaveParameterComplete on success.
                        ISubGroupVibrationOpen.AsyncWrite(ISubGroupVibrationOpen.DeviceGroup.ListItems.ToArray(), (object)ISubGroupVibrationOpen.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动开时间结束");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        break;
                    case SystemSettingTypeEnum.VibrationClose:
                        foreach (var itemClientHandle in dicValue.Keys) {
                            ClientHandle = itemClientHandle;
                            foreach (var itemTemp in ISubGroupVibrationClose.DeviceGroup.ListItems) {
                                var itemItem = itemTemp;
                                if (ClientHandle == itemItem.ClientHandle) {
                                    // Same fixed-point conversion and Int16 range limit as the
                                    // vibration-open case.
                                    itemItem.Value = Int16.Parse(Math.Floor((decimal)dicValue[ClientHandle] * (decimal)(Math.Pow(10, itemItem.DecimalDigit))).ToString());
                                    break;
                                }
                            }
                        }

                        //写操作
                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动关时间开始");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        // The result comes back through
                        // ISubGroupVibrationClose_AsyncWriteComplete.
                        ISubGroupVibrationClose.AsyncWrite(ISubGroupVibrationClose.DeviceGroup.ListItems.ToArray(), (object)ISubGroupVibrationClose.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("写入气锤振动关时间结束");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        break;
                    case SystemSettingTypeEnum.MeasuringTimeout:
                        foreach (var itemClientHandle in dicValue.Keys) {
                            ClientHandle = itemClientHandle;
                            foreach (var itemTemp in ISubGroupMeasuringTimeout.DeviceGroup.ListItems) {
                                var itemItem = itemTemp;
                                if (ClientHandle == itemItem.ClientHandle) {
                                    // Same conversion and Int16 limit, applied to the
                                    // measuring-timeout group.
                                    itemItem.Value = Int16.Parse(Math.Floor((decimal)dicValue[ClientHandle] * (decimal)(Math.Pow(10, itemItem.DecimalDigit))).ToString());
                                    break;
                                }
                            }
                        }

                        //写操作
                        arrLog = new ArrayList();
                        arrLog.Add("写入桶计量超时时间开始");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        ISubGroupMeasuringTimeout.AsyncWrite(ISubGroupMeasuringTimeout.DeviceGroup.ListItems.ToArray(), (object)ISubGroupMeasuringTimeout.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("写入桶计量超时时间结束");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        break;
                    case SystemSettingTypeEnum.OtherSystemParameter:
                        foreach (var itemClientHandle in dicValue.Keys) {
                            ClientHandle = itemClientHandle;
                            foreach (var itemTemp in ISubGroupOtherSystemParameter.DeviceGroup.ListItems) {
                                var itemItem = itemTemp;
                                if (ClientHandle == itemItem.ClientHandle) {
                                    // The item's Byte field picks the integer width. Byte 1 stores
                                    // an Int16 and Byte 2 an Int32, so 70000 with DecimalDigit 0
                                    // fits only when Byte is 2. Any other Byte value leaves the
                                    // item unchanged, yet the loop still stops at that item.
                                    if (itemItem.Byte == 1) {
                                        itemItem.Value = Int16.Parse(Math.Floor((decimal)dicValue[ClientHandle] * (decimal)(Math.Pow(10, itemItem.DecimalDigit))).ToString());
                                    }
                                    else if (itemItem.Byte == 2) {
                                        itemItem.Value = Int32.Parse(Math.Floor((decimal)dicValue[ClientHandle] * (decimal)(Math.Pow(10, itemItem.DecimalDigit))).ToString());
                                    }
                                    break;
                                }
                            }
                        }

                        //写操作
                        arrLog = new ArrayList();
                        arrLog.Add("写入其他参数开始");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        // Every item is written, including those whose Byte value left them
                        // unchanged, so they go out with their earlier values.
                        ISubGroupOtherSystemParameter.AsyncWrite(ISubGroupOtherSystemParameter.DeviceGroup.ListItems.ToArray(), (object)ISubGroupOtherSystemParameter.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("写入其他参数结束");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                        break;
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="systemSettingType">查询的参数类型</param>
        public void MGetParameter(SystemSettingTypeEnum systemSettingType) {
            // Starts a read of the group for the given setting type. Results arrive later through
            // that group's AsyncReadComplete handler, not as a return value. defualt and any type
            // not listed here do nothing.
            try {
                switch (systemSettingType) {
                    case SystemSettingTypeEnum.defualt:
                        break;
                    case SystemSettingTypeEnum.VibrationOpen:
                        // The item array is passed as null, and the group's TransactionID is the
                        // request handle, the same as for writes.
                        ISubGroupVibrationOpen.AsyncRead(null, (object)ISubGroupVibrationOpen.DeviceGroup.TransactionID);
                        break;
                    case SystemSettingTypeEnum.VibrationClose:
                        ISubGroupVibrationClose.AsyncRead(null, (object)ISubGroupVibrationClose.DeviceGroup.TransactionID);
                        break;
                    case SystemSettingTypeEnum.MeasuringTimeout:
                        ISubGroupMeasuringTimeout.AsyncRead(null, (object)ISubGroupMeasuringTimeout.DeviceGroup.TransactionID);
                        break;
                    case SystemSettingTypeEnum.OtherSystemParameter:
                        ISubGroupOtherSystemParameter.AsyncRead(null, (object)ISubGroupOtherSystemParameter.DeviceGroup.TransactionID);
                        break;
                    case SystemSettingTypeEnum.MachineType:
                        ISubGroupMachineType.AsyncRead(null, (object)ISubGroupMachineType.DeviceGroup.TransactionID);
                        break;
                    case SystemSettingTypeEnum.BucketType:
                        // Only the bucket-type read runs on a separate task. Its exceptions are
                        // logged inside the task, because the outer catch no longer covers it
                        // after Start.
                        Task forTask = new Task(delegate () {
                            try {
                                ISubGroupBlankingWay.AsyncRead(null, (object)ISubGroupBlankingWay.DeviceGroup.TransactionID);
                            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
                        });
                        forTask.Start();
                        break;
                    case SystemSettingTypeEnum.EmptyMachine:
                        ISubGroupEmptyMachine.AsyncRead(null, (object)ISubGroupEmptyMachine.DeviceGroup.TransactionID);
                        break;
                }
            } catch (Exception ex) {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        #endregion

        #region 气锤振动开时间
        /// <summary>
        /// 初始化气锤振动开时间组
        /// </summary>
        private void InitLoadVibrationOpen() {
            // Creates the vibration-open group on a worker thread and attaches both its write and
            // read completion handlers before any request can be made on it.
            try {
                using (BackgroundWorker mWorker = new BackgroundWorker()) {
                    mWorker.DoWork += (send, args) => {
                        try {
                            ISubGroupVibrationOpen = ISubServer.CreateGroup(IDeviceChannel, "VibrationOpen");
                            ISubGroupVibrationOpen.AsyncWriteComplete += ISubGroupVibrationOpen_AsyncWriteComplete;
                            ISubGroupVibrationOpen.AsyncReadComplete += ISubGroupVibrationOpen_AsyncReadComplete;
                        } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
                    };
                    mWorker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) => { };
                    mWorker.RunWorkerAsync();
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }

        /// <summary>
        /// 设备气锤振动开时间数据保存complete回调事件
        /// </summary>
        /// <param name="ItemValues">点位数组</param>
        /// <param name="requestHandle">请求标签</param>
        private void ISubGroupVibrationOpen_AsyncWriteComplete(Item[] ItemValues, object requestHandle) {
            // Write completion for vibration-open. Any failed item, or a null array, counts as a
            // failure, which is logged only, with no event. Success raises ESaveParameterComplete
            // with VibrationOpen so subscribers know which setting was stored.
            try {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0) {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动开时间 成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                    if (ESaveParameterComplete != null) {
                        ESaveParameterComplete(SystemSettingTypeEnum.VibrationOpen);
                    }
                }
                else {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动开时间 失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }

        /// <summary>
        /// 设备气锤振动开时间数据读取complete回调事件
        /// </summary>
        /// <param name="ItemValues">点位数组</param>
        /// <param name="requestHandle">请求标签</param>
        private void ISubGroupVibrationOpen_AsyncReadComplete(Item[] ItemValues, object requestHandle) {
            // Read completion. It turns each item's raw integer back into the user-facing value,
            // the reverse of the scaling in MSaveDoubleParameter, and passes them on keyed by
            // ClientHandle.
            try {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0) {
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动开时间成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                    Dictionary<int, double> Values = new Dictionary<int, double>();
                    foreach (var item in ItemValues) {
                        // Divides by 10^DecimalDigit: a DecimalValue of 125 with DecimalDigit 2
                        // becomes 1.25. If two items share a ClientHandle, the first one wins and
                        // later ones are skipped.
                        if (!Values.ContainsKey(item.ClientHandle)) { Values.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit)); }
                    }
                    if (EGetDoubleParameterComplete != null) {
                        // Raised only when every item read without error. On failure the read is
                        // logged and no event is raised, so subscribers get no sign of it.
                        EGetDoubleParameterComplete(SystemSettingTypeEnum.VibrationOpen, Values);
                    }
                }
                else {
                    arrLog = new ArrayList();
                    arrLog.Add("获取气锤振动开时间失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }
        #endregion

        #region 气锤振动关时间
        /// <summary>
        /// 初始化气锤振动关时间组
        /// </summary>
        private void InitLoadVibrationClose() {
            // Creates the vibration-close group on a worker thread, the same way as
            // vibration-open, with its write and read handlers attached.
            try {
                using (BackgroundWorker mWorker = new BackgroundWorker()) {
                    mWorker.DoWork += (send, args) => {
                        try {
                            ISubGroupVibrationClose = ISubServer.CreateGroup(IDeviceChannel, "VibrationClose");
                            ISubGroupVibrationClose.AsyncWriteComplete += ISubGroupVibrationClose_AsyncWriteComplete;
                            ISubGroupVibrationClose.AsyncReadComplete += ISubGroupVibrationClose_AsyncReadComplete;
                        } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
                    };
                    mWorker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) => { };
                    mWorker.RunWorkerAsync();
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }

        /// <summary>
        /// 设备气锤振动关时间数据保存complete回调事件
        /// </summary>
        /// <param name="ItemValues">点位数组</param>
        /// <param name="requestHandle">请求标签</param>
        private void ISubGroupVibrationClose_AsyncWriteComplete(Item[] ItemValues, object requestHandle) {
            // Write completion for vibration-close. Success raises ESaveParameterComplete with
            // VibrationClose. A failed item or a null array is logged only, with no event.
            try {
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0) {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动关时间 成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                    if (ESaveParameterComplete != null) {
                        ESaveParameterComplete(SystemSettingTypeEnum.VibrationClose);
                    }
                }
                else {
                    arrLog = new ArrayList();
                    arrLog.Add("保存气锤振动关时间 失败");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.General, LogTypeName);
                }
            } catch (Exception ex) { global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error); }
        }
        #endregion
    }
}
