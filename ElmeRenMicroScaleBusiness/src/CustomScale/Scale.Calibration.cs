/*
 * Runs two PLC-driven calibration exchanges for the scale, plus a helper that sets a tank's
 * vibrate flag. The empty-bucket check point and the scale calibration each pair three things: a
 * handshake object that writes PC acknowledgement ON and OFF in answer to PLC requests, a
 * FatekProtocol read whose values come back through ReadMixedDataComplete, and a Dountdown timeout
 * that resends the read. MGetCalibrationScaleNo sets isCalibrationScaleNo false while a read is
 * out, and the completion and timeout handlers of both flows set their flag back to true.
 * InitLoadCalibrationScale must run before the calibration methods, because it builds the groups,
 * protocol, handshake and timers they use. Results and handshake stages leave the class only
 * through the ePCCheckScale and ePCCalibrationScale delegates.
 */
using ElmeRen.MicroScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.CustomScale.component;
using ElmeRen.MicroScale.Business.Common.SystemManage;
using Common;
using DeviceService;
using DeviceService.Device;
using DeviceService.Handshake;
using DeviceService.NetWork.ReceiveEvent;
using DeviceServiceEx;
using DeviceServiceEx.NetWork.ReceiveEvent;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Net.Sockets;
using ElmeRen.MicroScale.Business.Common;
using System.Windows.Threading;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    partial class Scale
    {
        #region 执行 确认校秤点

        /// <summary>
        /// Handles the values returned by the empty-bucket check read. The station number comes
        /// from the device whose ClientHandle is 100. That number then selects the weight device,
        /// whose ClientHandle equals it, so the PLC's station value picks which register holds the
        /// weight.
        /// </summary>
        private void FpCheckScaleWeight_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The timeout is stopped and the idle flag restored before anything is parsed. A
                // later exception then cannot leave the timer running or block the next read.
                DountdownCheckScaleNo.Stop();
                isCheckScaleNo = true;
                DeviceService.Device.Device CheckScaleNoDevice = CheckScaleWeightGroup.listDevices.Where(c => c.ClientHandle == 100).FirstOrDefault();

                if (CheckScaleNoDevice != null)
                {
                    if (pointValue.ContainsKey(CheckScaleNoDevice.IO_Address))
                    {
                        // The raw string goes through Convert16To10 and is scaled by
                        // 10^DecimalDigit, then truncated to int. For example, a converted 125
                        // with DecimalDigit 1 gives 12.5, which becomes station 12.
                        int CheckScaleNo = (int)(double.Parse(Function.GetIns().Convert16To10(pointValue[CheckScaleNoDevice.IO_Address]).ToString()) / Math.Pow(10, CheckScaleNoDevice.DecimalDigit));
                        // FirstOrDefault returns null when no device has this ClientHandle. The
                        // next line then throws, and the catch below logs the exception with no
                        // retry.
                        DeviceService.Device.Device CheckScaleWeightDevice = CheckScaleWeightGroup.listDevices.Where(c => c.ClientHandle == CheckScaleNo).FirstOrDefault();
                        // Unlike the station number, the weight keeps its fraction. A converted
                        // 3050 with DecimalDigit 2 gives 30.5.
                        double CheckScaleWeight = double.Parse(Function.GetIns().Convert16To10(pointValue[CheckScaleWeightDevice.IO_Address]).ToString()) / Math.Pow(10, CheckScaleWeightDevice.DecimalDigit);

                        // With no subscriber the value has nowhere to go, so this case is logged
                        // as a failure and the read is requested again.
                        if (ePCCheckScaleComplete != null)
                        {
                            ePCCheckScaleComplete(CheckScaleNo, CheckScaleWeight);
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("获取校准工位号失败");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                            MGetCheckScaleNo();
                        }
                    }
                    else
                    {
                        // The response lacks the station-number address, so the result is logged
                        // as a failure and the read is retried.
                        arrLog = new ArrayList();
                        arrLog.Add("获取校准工位号失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                        MGetCheckScaleNo();
                    }

                }
                else
                {
                    // No device in the group has ClientHandle 100, so no station number can be
                    // read; the read is requested again.
                    arrLog = new ArrayList();
                    arrLog.Add("获取校准工位号失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                    MGetCheckScaleNo();
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are only logged and trigger no retry. The idle flag was already
                // set true at the top, so a new read can still be requested.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 倒计时读取称位完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownCheckScaleNo_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Both flags are reset so that the MGetCheckScaleNo call below passes its
                // in-flight guard and sends a new read.
                isBucketWeighingRead = true;
                isCheckScaleNo = true;
                arrLog = new ArrayList();
                arrLog.Add("获取校准工位号,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                MGetCheckScaleNo();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Called from outside to start clearing the check-point handshake. If H_CheckScale was
        /// never created, only the log line is written.
        /// </summary>
        public void MGetPLCRepuestHandshakeCheckScaleRequestOFF()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 空桶校准点 Requst OFF Complete,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                if (H_CheckScale != null)
                {
                    H_CheckScale.GetRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Answers the handshake's completed OFF request by writing the PC acknowledgement OFF.
        /// This is the second step of the OFF sequence that
        /// MGetPLCRepuestHandshakeCheckScaleRequestOFF starts.
        /// </summary>
        private void H_CheckScale_RequestActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 空桶校准点 Requst OFF Complete,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                if (H_CheckScale != null)
                {
                    H_CheckScale.ReceiveOFFAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Last step of the check-point OFF sequence. Once the PC signal is written false,
        /// subscribers learn through ePCCheckScaleHandShakeOffComplete that the exchange is
        /// finished.
        /// </summary>
        private void H_CheckScale_ReceiveActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 空桶校准点信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                if (ePCCheckScaleHandShakeOffComplete != null)
                {
                    ePCCheckScaleHandShakeOffComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        #region 执行 磅秤较秤吨位

        /// <summary>
        /// Builds every object the scale-calibration flow uses and wires its handlers. It has to
        /// run before any handshake event or MGetCalibrationScaleNo call, since those dereference
        /// these fields.
        /// </summary>
        private void InitLoadCalibrationScale()
        {
            try
            {
                // Group names must match the configured names exactly. A missing group gives null
                // here, and later use of it ends in the catch blocks.
                CalibrationScaleReceiveGroup = deviceService.listGroups.Where(g => g.Name == "CalibrationScaleReceive").FirstOrDefault();
                // The handshake is bound to the receive group and to the same IP, port and station
                // as deviceService. The four events below drive the ON and OFF stages of the
                // exchange.
                H_CalibrationScale = new PLCRepuestHandshake(CalibrationScaleReceiveGroup, "", deviceService.IP, deviceService.Port, deviceService.StationNo);
                H_CalibrationScale.DeviceActionComplete += new PLCRepuestHandshake.DeviceActionEventArgs(H_CalibrationScale_DeviceActionComplete);
                H_CalibrationScale.RequestActionComplete += new PLCRepuestHandshake.DeviceActionEventArgs(H_CalibrationScale_RequestActionComplete);
                H_CalibrationScale.ReceiveActionStart += new PLCRepuestHandshake.DeviceActionEventArgs(H_CalibrationScale_ReceiveActionStart);
                H_CalibrationScale.ReceiveActionComplete += new PLCRepuestHandshake.DeviceActionEventArgs(H_CalibrationScale_ReceiveActionComplete);

                // The read group lists every register fetched in one ReadMixedData call. Its
                // ClientHandle 100 and 1 entries are decoded in
                // FpCalibrationWeight_ReadMixedDataComplete.
                CalibrationWeightGroup = deviceService.listGroups.Where(g => g.Name == "CalibrationWeight").FirstOrDefault();
                FpCalibrationWeight = new FatekProtocol();
                FpCalibrationWeight.ReadMixedDataComplete += new PLCRespondHandler(FpCalibrationWeight_ReadMixedDataComplete);

                // Short hold after the PC handshake goes TRUE; the handler's log names it a 2s
                // countdown. When it elapses, ePCCalibrationScaleHandShakeOnComplete is raised.
                DountdownCalibrationScale = new Dountdown(2);
                DountdownCalibrationScale.TimeElapsedComplete += new DountdownEventArgs(DountdownCalibrationScale_TimeElapsedComplete);

                // Read timeout: if no ReadMixedDataComplete arrives before it elapses, the timeout
                // handler frees the flag and resends the read.
                DountdownCalibrationScaleNo = new Dountdown(90);
                DountdownCalibrationScaleNo.TimeElapsedComplete += new DountdownEventArgs(DountdownCalibrationScaleNo_TimeElapsedComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// The PLC has raised its calibration points, so the PC answers by writing its handshake
        /// TRUE. ReceiveActionStart then continues the sequence.
        /// </summary>
        private void H_CalibrationScale_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 磅秤较秤点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 磅秤较秤点交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                if (H_CalibrationScale != null)
                {
                    H_CalibrationScale.ReceiveONAction();

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Runs once the PC TRUE is written, and starts the 2s hold before ON completion is
        /// reported. Without the timer, it skips ahead to clearing the handshake so the PLC request
        /// is not left hanging.
        /// </summary>
        private void H_CalibrationScale_ReceiveActionStart(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 磅秤较秤点信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);

                if (DountdownCalibrationScale != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("磅秤较秤 倒计时 2s");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);

                    DountdownCalibrationScale.Start();
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("磅秤较秤 异常");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                    MGetPLCRepuestHandshakeCalibrationScaleRequestOFF();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Starts the OFF side of the calibration handshake. The OFF sequence continues through
        /// H_CalibrationScale_RequestActionComplete, then H_CalibrationScale_ReceiveActionComplete,
        /// which raises ePCCalibrationScaleHandShakeOffComplete.
        /// </summary>
        public void MGetPLCRepuestHandshakeCalibrationScaleRequestOFF()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 磅秤较秤 Requst OFF Complete,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                if (H_CalibrationScale != null)
                {
                    H_CalibrationScale.GetRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// End of the 2s hold. Raising the ON-complete delegate is the only effect, and clearing
        /// the handshake is left to a later call of
        /// MGetPLCRepuestHandshakeCalibrationScaleRequestOFF.
        /// </summary>
        private void DountdownCalibrationScale_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("磅秤较秤点 时间到");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);

                if (ePCCalibrationScaleHandShakeOnComplete != null)
                {
                    ePCCalibrationScaleHandShakeOnComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Requests the calibration station number and value from the PLC. A false
        /// isCalibrationScaleNo means a read is already out, so a second call only logs and
        /// returns.
        /// </summary>
        public void MGetCalibrationScaleNo()
        {
            try
            {
                if (!isCalibrationScaleNo)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取称位较秤工位号中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                    return;
                }
                // The read runs on a separate task, so the caller is not held up by the PLC
                // exchange. Results arrive through FpCalibrationWeight_ReadMixedDataComplete, not
                // through this task.
                Task t = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("开始获取较秤工位号");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);

                            // The flag is cleared and the 90s timeout started before the request
                            // is sent, so a response or a timeout always finds the flag cleared
                            // and restores it.
                            isCalibrationScaleNo = false;
                            DountdownCalibrationScaleNo.Start();
                            FpCalibrationWeight.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.ReadMixedAddressValue, CalibrationWeightGroup.listDevices.Select(addr => addr.IO_Address).ToArray());
                            arrLog = new ArrayList();
                            arrLog.Add("较秤工位号结束");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                        }
                        catch (Exception ex)
                        {
                            // If sending fails, the flag is restored so a later call is not
                            // refused. The timeout started above may still fire and retry.
                            isCalibrationScaleNo = true;
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                        }

                    });
                t.Start();
            }
            catch (Exception ex)
            {
                isCalibrationScaleNo = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Decodes the calibration read: ClientHandle 100 holds the station number and ClientHandle
        /// 1 holds the calibration value. Unlike the check-point handler, a missing device or
        /// address is dropped without logging or retry.
        /// </summary>
        private void FpCalibrationWeight_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Stopping the timeout first keeps it from resending a read that has already been
                // answered.
                DountdownCalibrationScaleNo.Stop();
                isCalibrationScaleNo = true;
                DeviceService.Device.Device CalibrationScaleNoDevice = CalibrationWeightGroup.listDevices.Where(c => c.ClientHandle == 100).FirstOrDefault();
                DeviceService.Device.Device CalibrationScaleValueDevice = CalibrationWeightGroup.listDevices.Where(c => c.ClientHandle == 1).FirstOrDefault();

                if (CalibrationScaleNoDevice != null && CalibrationScaleValueDevice != null)
                {
                    if (pointValue.ContainsKey(CalibrationScaleNoDevice.IO_Address) && pointValue.ContainsKey(CalibrationScaleValueDevice.IO_Address))
                    {
                        // Both values are scaled by 10^DecimalDigit, and only the station number
                        // is truncated to int. A converted 12345 with DecimalDigit 2 gives a value
                        // of 123.45.
                        int CalibrationScaleNo = (int)(double.Parse(Function.GetIns().Convert16To10(pointValue[CalibrationScaleNoDevice.IO_Address]).ToString()) / Math.Pow(10, CalibrationScaleNoDevice.DecimalDigit));
                        double CalibrationScaleValue = double.Parse(Function.GetIns().Convert16To10(pointValue[CalibrationScaleValueDevice.IO_Address]).ToString()) / Math.Pow(10, CalibrationScaleValueDevice.DecimalDigit);

                        // With no subscriber the decoded values are discarded.
                        if (ePCCalibrationScaleComplete != null)
                        {
                            ePCCalibrationScaleComplete(CalibrationScaleNo, CalibrationScaleValue);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Fires when no response arrived within 90s. Both idle flags are restored, so the
        /// MGetCalibrationScaleNo call below passes its in-flight guard and sends a fresh read,
        /// which starts a new timeout.
        /// </summary>
        private void DountdownCalibrationScaleNo_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                isBucketWeighingRead = true;
                isCalibrationScaleNo = true;
                arrLog = new ArrayList();
                arrLog.Add("获取较秤工位号,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);

                MGetCalibrationScaleNo();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Answers the completed PLC OFF request by writing the PC calibration acknowledgement OFF.
        /// </summary>
        private void H_CalibrationScale_RequestActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 较秤 Requst OFF Complete,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                if (H_CalibrationScale != null)
                {
                    H_CalibrationScale.ReceiveOFFAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Final step of the calibration OFF sequence, which tells subscribers through
        /// ePCCalibrationScaleHandShakeOffComplete that the PC signal is false.
        /// </summary>
        private void H_CalibrationScale_ReceiveActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 较秤信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Task, LogTypeName);
                if (ePCCalibrationScaleHandShakeOffComplete != null)
                {
                    ePCCalibrationScaleHandShakeOffComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion


        /// <summary>
        /// Sets the vibrate flag of the first TankVibrate in TBibrate whose TankNo matches. An
        /// unknown tank number does nothing and is not logged.
        /// </summary>
        public void VibrateFlagWrite(int TankNo)
        {
            try
            {
                TankVibrate t = TBibrate.Where(p => p.TankNo == TankNo).FirstOrDefault();
                if (t != null)
                {
                    t.VibrateFlagWrite(true);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
    }
}
