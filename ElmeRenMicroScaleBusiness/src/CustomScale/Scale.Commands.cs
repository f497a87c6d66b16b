/*
 * Drives the scale's command traffic to the PLC. A background loop sends a loopback every 3 s
 * after its first wait, and a countdown reports the connection flag whenever replies stop
 * restarting it. Reset, restart, pause and auto/manual methods write points through their own
 * FatekProtocol instances, and parameter methods map client handles to IO addresses for each
 * settings group. Each InitLoad method creates a protocol object and wires its completion events,
 * so it must run before the matching command method uses that field. Flags such as
 * isPCControlReset, isPause and isAuto_Manual gate re-entry: while one is false, its command only
 * logs and returns.
 */
using DeviceServiceEx;
using DeviceServiceEx.NetWork.ReceiveEvent;
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using DeviceService;
using DeviceService.Device;
using DeviceService.NetWork.ReceiveEvent;
using DeviceService.Handshake;
using ElmeRen.MicroScale.Business.Common.SystemManage;
using System.Data;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    partial class Scale
    {
        #region PLC通讯链接状态

        /// <summary>
        /// PLC通讯链接状态
        /// </summary>
        /// <param name="LineNo"></param>
        private void InitLoadPLCConnectionState(int LineNo)
        {
            try
            {
                // The reply handler is attached before the polling task starts, so the first
                // LoopBack reply is never missed. Every reply reaches
                // FpConnectionStatus_LoopBackComplete on this one shared instance.
                FpConnectionStatus = new FatekProtocol(); FpConnectionStatus.LoopBackComplete += new PLCRespondHandler(FpConnectionStatus_LoopBackComplete);

                // Watchdog for the link. Each non-empty loopback reply stops and starts it again,
                // so TimeElapsedComplete fires only when replies stop arriving for its whole
                // period (constructed with 6).
                DountdownConnectionStatus = new Dountdown(6);
                DountdownConnectionStatus.TimeElapsedComplete += new DountdownEventArgs(DountdownConnectionStatus_TimeElapsedComplete);

                // The loop has no exit condition and runs as long as the process does. Its first
                // pass waits for whatever sleepTime already holds, and every later pass waits 3000
                // ms.
                Task t = new Task(() =>
                {
                    while (true)
                    {
                        Thread.Sleep(sleepTime);
                        // Cleared before each ping and set true only by a reply that carries data.
                        // Between a ping and its reply, isState therefore reads false.
                        isState = false;
                        // Forces a full garbage collection on every pass of the loop.
                        GC.Collect();
                        // Sends a fixed payload. The reply handler does not compare the payload;
                        // it only checks that the reply dictionary is non-empty.
                        FpConnectionStatus.LoopBack(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.loopback_cmd_yh, "ABC");
                        sleepTime = 3000;
                    }
                });
                // This catch covers only the setup of the protocol object, the countdown and the
                // task. An exception thrown later inside the running task is not routed here.
                t.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// Runs when the countdown elapses without being restarted by a reply. It publishes key 1 =
        /// true on the PLCConnection real-time flag, the opposite of the false that each reply
        /// sends.
        /// </summary>
        private void DountdownConnectionStatus_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                Dictionary<int, bool> dicBool = new Dictionary<int, bool>();
                dicBool.Add(1, true);
                // With no subscriber nothing is sent. An exception thrown by a subscriber is
                // logged here and not passed on.
                if (eConnectionRealTime != null)
                {
                    eConnectionRealTime(SystemEnum.RealTimeFlagEnum.PLCConnection, dicBool);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// Handles each loopback reply. A non-empty reply restarts the watchdog with Stop then
        /// Start, sets isState and publishes key 1 = false. An empty reply changes nothing, so the
        /// countdown keeps running toward a timeout.
        /// </summary>
        private void FpConnectionStatus_LoopBackComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (pointValue.Count > 0)
                {
                    DountdownConnectionStatus.Stop();
                    DountdownConnectionStatus.Start();
                    isState = true;
                    Dictionary<int, bool> dicBool = new Dictionary<int, bool>();
                    dicBool.Add(1, false);
                    if (eConnectionRealTime != null)
                    {
                        eConnectionRealTime(SystemEnum.RealTimeFlagEnum.PLCConnection, dicBool);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        #endregion

        #region PC控制复归

        /// <summary>
        /// Sets up both reset paths. FpSystemReset, with a countdown constructed with 5, serves the
        /// direct point write in MControlReset. H_SystemRestart, a PCRequestHandshake over the
        /// DeviceRestart group, serves MSystemRestart. eResetInLoadComplete is raised only if every
        /// step before it succeeds, because an exception jumps straight to the catch.
        /// </summary>
        private void InitLoadPCControlReset()
        {
            try
            {
                FpSystemReset = new FatekProtocol();
                FpSystemReset.WriteMixedDataComplete += new PLCRespondHandler(FpSystemReset_WriteMixedDataComplete);

                DountdownPCControlReset = new Dountdown(5);
                DountdownPCControlReset.TimeElapsedComplete += new DountdownEventArgs(DountdownPCControlReset_TimeElapsedComplete);
                // FirstOrDefault yields null when no group is named DeviceRestart, and that value
                // is passed unchanged to the handshake constructor.
                SystemRestartGroup = deviceService.listGroups.Where(n => n.Name == "DeviceRestart").FirstOrDefault();
                // The handshake name is the line number followed by "SystemRestart"; for example,
                // LineNo 2 gives "2SystemRestart".
                H_SystemRestart = new PCRequestHandshake(SystemRestartGroup, deviceService.LineNo + "SystemRestart", deviceService.IP, deviceService.Port, deviceService.StationNo);
                H_SystemRestart.DeviceActionComplete += new PCRequestHandshake.DeviceActionEventArgs(H_SystemRestart_DeviceActionComplete);

                // Raised only after both reset paths have been created.
                if (eResetInLoadComplete != null)
                {
                    eResetInLoadComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// PC控制复归
        /// </summary>
        public void MControlReset()
        {
            // isPCControlReset is the busy gate. While it is false a reset is in flight, and a
            // second call only writes a log line and returns.
            try
            {
                if (!isPCControlReset)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("初始化所有点位过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);
                    return;
                }
                // Runs the write on a background task, so the caller returns at once. The flag is
                // cleared and the countdown started before the write, so the attempt ends either
                // in FpSystemReset_WriteMixedDataComplete (countdown stopped, flag true) or in the
                // countdown timeout (flag true, then a retry).
                Task t = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始复归初始化所有点位");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);

                        isPCControlReset = false;
                        DountdownPCControlReset.Start();
                        // The SystemReset group is looked up again on every reset. If it is
                        // absent, reading listDevices throws and the catch below reopens the gate,
                        // while the countdown started just above still elapses and calls
                        // MControlReset again.
                        SystemResetGroup = deviceService.listGroups.Where(n => n.Name == "SystemReset").FirstOrDefault();
                        // One row per device: column 0 holds the IO address and column 1 holds
                        // "0". For example, three devices at A, B and C give {A,"0"}, {B,"0"},
                        // {C,"0"}.
                        string[,] WriteData = new string[SystemResetGroup.listDevices.Count, 2];
                        for (int i = 0; i < SystemResetGroup.listDevices.Count; i++)
                        {
                            if (WriteData.GetLength(0) > i)
                            {
                                WriteData[i, 0] = SystemResetGroup.listDevices[i].IO_Address;
                                WriteData[i, 1] = "0";
                            }
                        }
                        // Success is handled in FpSystemReset_WriteMixedDataComplete, not in this
                        // method.
                        FpSystemReset.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.wrby_cmd_yh, WriteData);

                        arrLog = new ArrayList();
                        arrLog.Add("复归初始化所有点位结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);
                    }
                    catch (Exception ex)
                    {
                        // Any failure inside the task reopens the gate, so later calls are not
                        // refused forever.
                        isPCControlReset = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
                    }
                });
                t.Start();
            }
            catch (Exception ex)
            {
                // Covers failures in creating or starting the task, and reopens the gate the same
                // way.
                isPCControlReset = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// Completion of the reset write. Stopping the countdown first keeps the timeout from
        /// triggering a retry; then the gate reopens and eControlResetCompete is raised. pointValue
        /// is not inspected, so any reported completion counts as success.
        /// </summary>
        private void FpSystemReset_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                DountdownPCControlReset.Stop();
                isPCControlReset = true;
                arrLog = new ArrayList();
                arrLog.Add("PC复归初始化所有点位 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);
                if (eControlResetCompete != null)
                {
                    eControlResetCompete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// Timeout of the reset write. It reopens the gate and calls MControlReset again, so a PLC
        /// that never answers gets a fresh attempt every countdown period. The retries end only
        /// when a write completes or MScaleReset stops this countdown.
        /// </summary>
        private void DountdownPCControlReset_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Must be set before the retry, because MControlReset returns early while the flag
                // is false.
                isPCControlReset = true;
                arrLog = new ArrayList();
                arrLog.Add("PC复归初始化所有点位 失败,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);
                MControlReset();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// PC启动复归
        /// </summary>
        public void MSystemRestart()
        {
            // Does nothing when InitLoadPCControlReset has not created H_SystemRestart. Completion
            // arrives through H_SystemRestart_DeviceActionComplete, not as a return value.
            try
            {
                if (H_SystemRestart != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC 启动复归");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);
                    H_SystemRestart.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 默认处理简易PC请求握手由于不生效所以增加此方法
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void H_SystemRestart_DeviceActionComplete(object ActionEventArgs)
        {
            // Logs the completion and forwards it as eSystemRestartCompete. The argument from the
            // handshake is not inspected.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 复归完成 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);
                if (eSystemRestartCompete != null)
                {
                    eSystemRestartCompete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        #endregion

        #region 暂停

        private void InitLoadPause()
        {
            // Only wires the completion handler. The target address is read from
            // deviceService.DICDO each time MPause runs.
            try
            {
                FpPause = new FatekProtocol();
                FpPause.WriteSeriesDataComplete += new PLCRespondHandler(FpPause_WriteSeriesDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }
        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="value"></param>
        public void MPause(bool value)
        {
            try
            {
                // Same gating as the reset. isPause is set back to true by
                // FpPause_WriteSeriesDataComplete, by the catch below and by MScaleReset.
                if (!isPause)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入暂停值过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);
                    return;
                }
                // The lambda captures value. The one-row DataTable holds addr, value and length,
                // but only the addr and value cells are read back. True is written as "1" and
                // false as "0", as a one-element series at the exThreadStop address.
                Task t = new Task(() =>
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable("status");
                    dt.Columns.Add("addr");
                    dt.Columns.Add("value");
                    dt.Columns.Add("length");

                    DataRow dr = dt.NewRow();
                    dr["addr"] = deviceService.DICDO["exThreadStop"].Address;
                    dr["value"] = value ? "1" : "0";
                    dr["length"] = "1";
                    dt.Rows.Add(dr);
                    ds.Tables.Add(dt);
                    FpPause.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P01, dr["addr"].ToString(), new string[] { dr["value"].ToString() });
                });
                t.Start();
            }
            catch (Exception ex)
            {
                // A failure in starting the task reopens the gate.
                isPause = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// Marks the pause write done whatever pointValue contains, then logs success. No event is
        /// raised to callers.
        /// </summary>
        private void FpPause_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isPause = true;
                arrLog = new ArrayList();
                arrLog.Add("PC 暂停 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }
        #endregion

        #region 手自动切换

        /// <summary>
        /// Only wires the completion handler. The target address is resolved from
        /// deviceService.DICDO each time MAuto_Maunal runs.
        /// </summary>
        private void InitLoadAuto_Maual()
        {
            try
            {
                FpAutoManual = new FatekProtocol();
                FpAutoManual.WriteSeriesDataComplete += new PLCRespondHandler(FpAutoManual_WriteSeriesDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 手自动切换
        /// </summary>
        /// <param name="value"></param>
        public void MAuto_Maunal(bool value)
        {
            try
            {
                // isAuto_Manual gates re-entry. It is reopened by
                // FpAutoManual_WriteSeriesDataComplete, by the catch below and by MScaleReset.
                if (!isAuto_Manual)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入自动信号过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);
                    return;
                }
                // Same one-row write as MPause, but aimed at the exAutoProduct point: true is
                // written as "1" and false as "0".
                Task t = new Task(() =>
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable("status");
                    dt.Columns.Add("addr");
                    dt.Columns.Add("value");
                    dt.Columns.Add("length");

                    DataRow dr = dt.NewRow();
                    dr["addr"] = deviceService.DICDO["exAutoProduct"].Address;
                    dr["value"] = value ? "1" : "0";
                    dr["length"] = "1";
                    dt.Rows.Add(dr);
                    ds.Tables.Add(dt);
                    FpAutoManual.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P01, dr["addr"].ToString(), new string[] { dr["value"].ToString() });
                });
                t.Start();

            }
            catch (Exception ex)
            {
                // A failure in starting the task reopens the gate.
                isAuto_Manual = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// Reopens the auto/manual gate on any completion, without looking at pointValue, and logs
        /// success.
        /// </summary>
        private void FpAutoManual_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isAuto_Manual = true;
                arrLog = new ArrayList();
                arrLog.Add("PC手自动切换 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleReadme, LogTypeName);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }
        #endregion

        #region 称量复归

        public void MScaleReset()
        {
            // Local reset only; nothing is sent to the PLC. It stops each countdown that exists,
            // so none can fire a pending timeout handler later. It then sets every command gate to
            // true so each command can be issued again.
            try
            {
                if (DountdownBucketWeighing != null)
                {
                    DountdownBucketWeighing.Stop();
                }
                if (DountdownCheckScale != null)
                {
                    DountdownCheckScale.Stop();
                }
                if (DountdownCheckScaleNo != null)
                {
                    DountdownCheckScaleNo.Stop();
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
                    // Stopping this countdown ends the MControlReset timeout-and-retry cycle.
                    DountdownPCControlReset.Stop();
                }
                // All gates reopen unconditionally, even if a write is still outstanding.
                isAuto_Manual = true;
                isBarcodeCodeScanning = true;
                isBucketWeighingRead = true;
                isManualMeasuringSignal = true;
                isNextMeasuringFlag = true;
                isPause = true;
                isPCAlarm = true;
                isPCControlReset = true;
                isCheckScaleNo = true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        #endregion

        #region 设置点位

        /// <summary>
        /// 写入点位信号
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue"></param>
        public void MSaveBoolenParameter(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {
            // For the selected group, each key in dicValue is matched to a device by ClientHandle,
            // and the device's IO_Address is mapped to "1" for true or "0" for false. Keys with no
            // matching device are skipped. For example, {3:true, 5:false} with handle 3 at address
            // A and handle 5 at address B gives rows {A,"1"} and {B,"0"}.
            try
            {
                Dictionary<string, string> WriteData = new Dictionary<string, string>();
                switch (systemSettingType)
                {
                    case SystemEnum.SystemSettingTypeEnum.MachineType: //打包机型
                        foreach (int handle in dicValue.Keys)
                        {
                            foreach (Device device in MachineTypeGroup.listDevices)
                            {
                                if (handle == device.ClientHandle)
                                {
                                    // Dictionary.Add throws ArgumentException when two handles
                                    // resolve to the same IO_Address. The catch then logs the
                                    // error and nothing is written.
                                    WriteData.Add(device.IO_Address, dicValue[handle] ? "1" : "0");
                                    break;
                                }
                            }
                        }
                        // Copies the dictionary into the n×2 array that WriteMixedData expects, in
                        // the dictionary's enumeration order. ElementAt walks the enumeration from
                        // the start for each index.
                        string[,] dataMachineType = new string[WriteData.Count, 2];
                        for (int i = 0; i < WriteData.Count; i++)
                        {
                            dataMachineType[i, 0] = WriteData.ElementAt(i).Key;
                            dataMachineType[i, 1] = WriteData.ElementAt(i).Value;
                        }
                        // Length is rows × 2, so it is zero only when no handle matched, and in
                        // that case no write is sent.
                        if(dataMachineType.Length > 0)
                        {
                            FpMachineType.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.wrby_cmd_yh, dataMachineType);
                        }
                        break;
                    // Same matching and write as the machine-type case, applied to
                    // BlankingWayGroup and written through FpBlankingWay.
                    case SystemEnum.SystemSettingTypeEnum.BucketType: //下料方式
                        foreach (int handle in dicValue.Keys)
                        {
                            foreach (Device device in BlankingWayGroup.listDevices)
                            {
                                if (handle == device.ClientHandle)
                                {
                                    WriteData.Add(device.IO_Address, dicValue[handle] ? "1" : "0");
                                    break;
                                }
                            }
                        }
                        string[,] dataBlankingWay = new string[WriteData.Count, 2];
                        for (int i = 0; i < WriteData.Count; i++)
                        {
                            dataBlankingWay[i, 0] = WriteData.ElementAt(i).Key;
                            dataBlankingWay[i, 1] = WriteData.ElementAt(i).Value;
                        }
                        if (dataBlankingWay.Length > 0)
                        {
                            FpBlankingWay.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.wrby_cmd_yh, dataBlankingWay);
                        }
                        break;
                    // Same pattern again, applied to EmptyMachineGroup and written through
                    // FpEmptyMachine.
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine: //空满料方式
                        foreach (int handle in dicValue.Keys)
                        {
                            foreach (Device device in EmptyMachineGroup.listDevices)
                            {
                                if (handle == device.ClientHandle)
                                {
                                    WriteData.Add(device.IO_Address, dicValue[handle] ? "1" : "0");
                                    break;
                                }
                            }
                        }
                        string[,] dataEmptyMachine = new string[WriteData.Count, 2];
                        for (int i = 0; i < WriteData.Count; i++)
                        {
                            dataEmptyMachine[i, 0] = WriteData.ElementAt(i).Key;
                            dataEmptyMachine[i, 1] = WriteData.ElementAt(i).Value;
                        }
                        if (dataEmptyMachine.Length > 0)
                        {
                            FpEmptyMachine.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.wrby_cmd_yh, dataEmptyMachine);
                        }
                        break;
                    // Setting types without a case here are ignored.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 写入数值
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue"></param>
        public void MSaveDoubleParameter(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            // Uses the same handle-to-address matching as MSaveBoolenParameter, but each double is
            // scaled to an integer before writing. An unmatched handle is skipped, and no matches
            // means no write.
            try
            {
                Dictionary<string, string> WriteData = new Dictionary<string, string>();
                switch (systemSettingType)
                {
                    case SystemEnum.SystemSettingTypeEnum.VibrationOpen://投入振动
                        foreach (int handle in dicValue.Keys)
                        {
                            foreach (Device device in VibrationOpenGroup.listDevices)
                            {
                                if (handle == device.ClientHandle)
                                {
                                    // The value is multiplied by 10^DecimalDigit and floored in
                                    // decimal, then turned into an int, which is passed to
                                    // Convert10To16 with device.Byte * 4. Example: 12.345 with
                                    // DecimalDigit 2 gives 1234.5, floored to 1234; a negative
                                    // value such as -1.5 with DecimalDigit 0 floors to -2. A
                                    // result outside the int range throws, and the catch logs it.
                                    WriteData.Add(device.IO_Address, Function.GetIns().Convert10To16(int.Parse(Math.Floor((decimal)dicValue[handle] * (decimal)Math.Pow(10, device.DecimalDigit)).ToString()), device.Byte * 4));
                                    break;
                                }
                            }
                        }
                        string[,] dataVibrationOpen = new string[WriteData.Count, 2];
                        for (int i = 0; i < WriteData.Count; i++)
                        {
                            dataVibrationOpen[i, 0] = WriteData.ElementAt(i).Key;
                            dataVibrationOpen[i, 1] = WriteData.ElementAt(i).Value;
                        }
                        if (dataVibrationOpen.Length > 0)
                        {
                            FpVibrationOpen.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.wrby_cmd_yh, dataVibrationOpen);
                        }
                        break;
                    // Same scaling and write for VibrationCloseGroup, through FpVibrationClose.
                    case SystemEnum.SystemSettingTypeEnum.VibrationClose://投入关闭
                        foreach (int handle in dicValue.Keys)
                        {
                            foreach (Device device in VibrationCloseGroup.listDevices)
                            {
                                if (handle == device.ClientHandle)
                                {
                                    WriteData.Add(device.IO_Address, Function.GetIns().Convert10To16(int.Parse(Math.Floor((decimal)dicValue[handle] * (decimal)Math.Pow(10, device.DecimalDigit)).ToString()), device.Byte * 4));
                                    break;
                                }
                            }
                        }
                        string[,] dataVibrationClose = new string[WriteData.Count, 2];
                        for (int i = 0; i < WriteData.Count; i++)
                        {
                            dataVibrationClose[i, 0] = WriteData.ElementAt(i).Key;
                            dataVibrationClose[i, 1] = WriteData.ElementAt(i).Value;
                        }
                        if (dataVibrationClose.Length > 0)
                        {
                            FpVibrationClose.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.wrby_cmd_yh, dataVibrationClose);
                        }
                        break;
                    // Same scaling and write for MeasuringTimeoutGroup, through
                    // FpMeasuringTimeout.
                    case SystemEnum.SystemSettingTypeEnum.MeasuringTimeout://称量超时
                        foreach (int handle in dicValue.Keys)
                        {
                            foreach (Device device in MeasuringTimeoutGroup.listDevices)
                            {
                                if (handle == device.ClientHandle)
                                {
                                    WriteData.Add(device.IO_Address, Function.GetIns().Convert10To16(int.Parse(Math.Floor((decimal)dicValue[handle] * (decimal)Math.Pow(10, device.DecimalDigit)).ToString()), device.Byte * 4));
                                    break;
                                }
                            }
                        }
                        string[,] dataMeasuringTimeout = new string[WriteData.Count, 2];
                        for (int i = 0; i < WriteData.Count; i++)
                        {
                            dataMeasuringTimeout[i, 0] = WriteData.ElementAt(i).Key;
                            dataMeasuringTimeout[i, 1] = WriteData.ElementAt(i).Value;
                        }
                        if (dataMeasuringTimeout.Length > 0)
                        {
                            FpMeasuringTimeout.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.wrby_cmd_yh, dataMeasuringTimeout);
                        }
                        break;
                    // Same scaling and write for OtherSystemParameterGroup, through
                    // FpOtherSystemParameter.
                    case SystemEnum.SystemSettingTypeEnum.OtherSystemParameter://其他系统参数
                        foreach (int handle in dicValue.Keys)
                        {
                            foreach (Device device in OtherSystemParameterGroup.listDevices)
                            {
                                if (handle == device.ClientHandle)
                                {
                                    WriteData.Add(device.IO_Address, Function.GetIns().Convert10To16(int.Parse(Math.Floor((decimal)dicValue[handle] * (decimal)Math.Pow(10, device.DecimalDigit)).ToString()), device.Byte * 4));
                                    break;
                                }
                            }
                        }
                        string[,] dataOtherSystemParameter = new string[WriteData.Count, 2];
                        for (int i = 0; i < WriteData.Count; i++)
                        {
                            dataOtherSystemParameter[i, 0] = WriteData.ElementAt(i).Key;
                            dataOtherSystemParameter[i, 1] = WriteData.ElementAt(i).Value;
                        }
                        if (dataOtherSystemParameter.Length > 0)
                        {
                            FpOtherSystemParameter.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.wrby_cmd_yh, dataOtherSystemParameter);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 全部参数
        /// </summary>
        /// <param name="systemSettingType"></param>
        public void MGetParameter(SystemEnum.SystemSettingTypeEnum systemSettingType)
        {
            // Requests a read of every IO address in the selected group. Values arrive through
            // that protocol object's ReadMixedDataComplete event, not as a return value. A null
            // group skips the read, and defualt does nothing.
            try
            {
                switch (systemSettingType)
                {
                    case SystemEnum.SystemSettingTypeEnum.defualt:
                        break;
                    case SystemEnum.SystemSettingTypeEnum.VibrationOpen:
                        if (VibrationOpenGroup != null)
                        {
                            string[] strAddress = VibrationOpenGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpVibrationOpen.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.read_cmd_yh, strAddress);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.VibrationClose:
                        if (VibrationCloseGroup != null)
                        {
                            string[] strAddress = VibrationCloseGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpVibrationClose.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.read_cmd_yh, strAddress);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.MeasuringTimeout:
                        if (MeasuringTimeoutGroup != null)
                        {
                            string[] strAddress = MeasuringTimeoutGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpMeasuringTimeout.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.read_cmd_yh, strAddress);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.OtherSystemParameter:
                        if (OtherSystemParameterGroup != null)
                        {
                            string[] strAddress = OtherSystemParameterGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpOtherSystemParameter.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.read_cmd_yh, strAddress);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.MachineType:
                        if (MachineTypeGroup != null)
                        {
                            string[] strAddress = MachineTypeGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpMachineType.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.read_cmd_yh, strAddress);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.BucketType:
                        if (BlankingWayGroup != null)
                        {
                            // Only the BucketType read runs on a background task, so this call
                            // returns before that read is sent. The other cases issue their read
                            // on the calling thread.
                            Task t = new Task(() =>
                            {
                                string[] strAddress = BlankingWayGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                                FpBlankingWay.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.read_cmd_yh, strAddress);
                            });
                            t.Start();
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine:
                        if (EmptyMachineGroup != null)
                        {
                            string[] strAddress = EmptyMachineGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpEmptyMachine.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.read_cmd_yh, strAddress);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }
        #endregion

        #region 投入振动

        private void InitLoadVibrationOpen()
        {
            try
            {
                // FirstOrDefault leaves VibrationOpenGroup null when no group has this name, and
                // MGetParameter then skips the VibrationOpen read. Both read and write completions
                // are wired to this one protocol instance, which MGetParameter and
                // MSaveDoubleParameter share.
                VibrationOpenGroup = deviceService.listGroups.Where(n => n.Name == "VibrationOpen").FirstOrDefault();
                FpVibrationOpen = new FatekProtocol();
                FpVibrationOpen.ReadMixedDataComplete += new PLCRespondHandler(FpVibrationOpen_ReadMixedDataComplete);
                FpVibrationOpen.WriteMixedDataComplete += new PLCRespondHandler(FpVibrationOpen_WriteMixedDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }
        #endregion
    }
}
