/*
 * Polls a scale's PLC through FatekProtocol and MoreDeviceRead. It turns the raw address-to-string
 * replies into per-ClientHandle dictionaries and raises them through eScaleRealValue,
 * eSpeedRealValue, eMeasuringSignalsRealTime, eAlarmRealTime, eControlRealValue and
 * eTankInchComplete. Each read follows one path: an Init method looks up a named group in
 * deviceService.listGroups and wires a completion handler. A read is then sent with the device IP,
 * port and station number, and the handler matches each returned IO_Address to a configured
 * Device. Three loops keep reads going: a Task re-reading the RealTimeFlow group every 100 ms, a
 * BackgroundWorker cycle guarded by a 500 ms timeout timer, and a timer-driven round robin over
 * scale value, speed and measurement. The alarm and handshake Init methods must run before the
 * worker cycle, because its DoWork calls the ReadOPCAlarm and ReadOPCControlPoint delegates they
 * store.
 */
using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using Common;
using DeviceService;
using DeviceService.Device;
using DeviceService.Handshake;
using DeviceService.NetWork.ReceiveEvent;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    internal partial class Scale
    {
        #region 磅秤实时数据

        #region opc

        #region 2017年6月30日 添加：磅秤报警信号
        /// <summary>
        /// 2017年6月30日 添加：创建读取opc的报警信号
        /// </summary>
        private void InitLoadOPCAlarm()
        {
            try
            {
                // Each read type gets its own FatekProtocol instance, so each completion handler
                // can treat a reply as belonging to its own group.
                FpRealTimeAlarm = new FatekProtocol();
                FpRealTimeAlarm.ReadSeriesDataComplete += new PLCRespondHandler(FpRealTimeAlarm_ReadSeriesDataComplete);
                //磅秤报警信号
                DeviceService.Device.Device dev = RealTimeGroup.listDevices.Where(t => t.Title == "Alarm").FirstOrDefault();
                // dev, taken from RealTimeGroup, gives the start address and length of the series
                // read. gAlarm holds the per-point Devices used to map each returned address back
                // to a ClientHandle. If either lookup finds nothing it is null, and the failure
                // shows up only when the read runs or its reply is handled.
                gAlarm = deviceService.listGroups.Where(n => n.Name == "Alarm").FirstOrDefault();
                // The lambda is also stored in ReadOPCAlarm so bRunTime_DoWork can repeat the same
                // read each cycle. dev is captured here, so the address and length stay fixed
                // after init. The Task runs only this first read, and an exception thrown inside
                // it stays on the task instead of reaching the catch below.
                Task task = new Task(ReadOPCAlarm = () =>
                {
                    FpRealTimeAlarm.ReadSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo,
                                   DeviceService.CommandCode.ReadSeriesData, dev.IO_Address, dev.Length);
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 2017年6月30日 添加：opc获取PLC报警信号（系统排量）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpRealTimeAlarm_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Maps ClientHandle to true when the PLC returned the string "1", and to false for
                // any other string.
                Dictionary<int, bool> Data = new Dictionary<int, bool>();
                // For each returned address, the first gAlarm device with that IO_Address and a
                // ClientHandle not yet in Data claims it, and the inner loop stops. If a matching
                // device's handle is already taken, the search goes on to later devices with the
                // same address. Addresses with no matching device are dropped.
                foreach (string item in pointValue.Keys)
                {                    
                    foreach (DeviceService.Device.Device dev in gAlarm.listDevices)
                    {
                        if (dev.IO_Address == item)
                        {
                            if (!Data.ContainsKey(dev.ClientHandle))
                            {
                                Data.Add(dev.ClientHandle, pointValue[item] == "1");
                                break;
                            }
                        }
                    }
                }

                // Raised once per reply, even when no address matched and Data is empty.
                if (eAlarmRealTime != null)
                {
                    eAlarmRealTime(RealTimeFlagEnum.Alarm, Data);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        #region 控制点
        /// <summary>
        /// 创建读取opc的控制点
        /// </summary>
        private void InitLoadOPCControlPoint()
        {
            try
            {
                // Same setup as the alarm read, but the completion event used is
                // ReadMixedDataComplete, because the handshake points are read as an explicit
                // address list.
                FpRealTimeHandshake = new FatekProtocol();
                FpRealTimeHandshake.ReadMixedDataComplete += new PLCRespondHandler(FpRealTimeHandshake_ReadMixedDataComplete);
                //磅秤中控握手信息
                DeviceService.Device.Device dev = RealTimeGroup.listDevices.Where(t => t.Title == "Handshake").FirstOrDefault();
                gHandshake = deviceService.listGroups.Where(n => n.Name == "Handshake").FirstOrDefault();
                // Every Handshake group address is taken once here and captured by the lambda
                // below, so each repeated read sends this same list.
                string[] readValue = gHandshake.listDevices.Select(addr => addr.IO_Address).ToArray();
                // Stored in ReadOPCControlPoint so bRunTime_DoWork repeats this read each cycle;
                // the Task performs only the first one.
                Task task = new Task(ReadOPCControlPoint = () =>
                {
                    FpRealTimeHandshake.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo,
                                   DeviceService.CommandCode.ReadDiscreteData, readValue);
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// opc获取PLC控制点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpRealTimeHandshake_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Same address-to-ClientHandle mapping as the alarm handler, but over gHandshake.
                // For example, a reply value "1" at an address whose device has ClientHandle 5
                // yields {5: true}.
                Dictionary<int, bool> Data = new Dictionary<int, bool>();
                foreach (string item in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device dev in gHandshake.listDevices)
                    {
                        if (dev.IO_Address == item)
                        {
                            if (!Data.ContainsKey(dev.ClientHandle))
                            {
                                Data.Add(dev.ClientHandle, pointValue[item] == "1");
                                break;
                            }
                        }
                    }
                }

                // Raised with RealTimeFlagEnum.Control on every reply, including replies that
                // mapped nothing.
                if (eControlRealValue != null)
                {
                    eControlRealValue(RealTimeFlagEnum.Control, Data);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        #endregion

        #region plc

        #region 读取一组数据
        /// <summary>
        /// 初始化读取磅秤组
        /// </summary>
        private void InitLoadRealTime()
        {
            try
            {
                // If no RealTimeFlow group exists, gRunRealTime is null and the foreach throws.
                // The catch logs it and no polling task starts, since ReadRealTime is only reached
                // at the end of the try.
                Group gRunRealTime = deviceService.listGroups.Where(g => g.Name == "RealTimeFlow").ToList().FirstOrDefault();
                List<DeviceService.Device.Device> devList = new List<DeviceService.Device.Device>();
                // Each configured address is copied into a fresh Device with IsComplete reset to
                // false, so MoreDeviceRead works on its own objects. ClientHandle is not copied,
                // so the completion handler recovers handles by matching IO_Address against
                // gScaleValue, gMeasurement and gSpeed.
                foreach (var addr in gRunRealTime.listDevices)
                {
                    DeviceService.Device.Device dev = new DeviceService.Device.Device();
                    dev.IO_Address = addr.IO_Address;
                    dev.DataType = addr.DataType;
                    dev.Byte = addr.Byte;
                    dev.DecimalDigit = addr.DecimalDigit;
                    dev.IsComplete = false;
                    dev.Length = addr.Length;
                    dev.Step = addr.Step;
                    dev.Title = addr.Title;
                    devList.Add(dev);
                }
                RealTimeReadValue = new MoreDeviceRead(devList,
                    deviceService.IP, deviceService.Port, deviceService.StationNo, 0);
                RealTimeReadValue.DeviceActionComplete += new MoreDeviceRead.DeviceActionEventArgs(RealTimeReadValue_DeviceActionComplete);
                // These three groups must be loaded before ReadRealTime starts, because
                // RealTimeReadValue_DeviceActionComplete uses them on every pass.
                gScaleValue = deviceService.listGroups.Where(g => g.Name == "ScaleValue").ToList().FirstOrDefault();
                gMeasurement = deviceService.listGroups.Where(g => g.Name == "Measurement").ToList().FirstOrDefault();
                gSpeed = deviceService.listGroups.Where(n => n.Name == "Speed").FirstOrDefault();
                ReadRealTime();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 开始读取
        /// </summary>
        private void ReadRealTime()
        {
            try
            {
                #region 读取数据
                // The loop has no exit. Each pass calls Dispose and then GetMoreDeviceValue on the
                // same MoreDeviceRead instance, then waits 100 ms after the call returns. An
                // exception thrown inside the loop ends the task and is not logged by the catch
                // here, which covers only creating and starting the task.
                Task task = new Task(() =>
                {
                    while (true)
                    {
                        RealTimeReadValue.Dispose();
                        RealTimeReadValue.GetMoreDeviceValue();
                        System.Threading.Thread.Sleep(100);
                    }
                });
                task.Start();
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 实时的PLC读取数据的动作完成的响应事件
        /// </summary>
        /// <param name="moreDeviceValue"></param>
        private void RealTimeReadValue_DeviceActionComplete(List<DeviceService.Device.Device> moreDeviceValue)
        {
            try
            {
                // Each entry's Title picks the case, and AddressValue maps the returned IO_Address
                // to its raw string. Entries with a null AddressValue are skipped, and titles
                // other than the three below fall through the switch untouched.
                foreach (DeviceService.Device.Device dev in moreDeviceValue)
                {
                    if (dev.AddressValue == null)
                    {
                        continue;
                    }
                    switch (dev.Title)
                    {
                        #region 磅秤读数
                        case "ScaleValue":
                            // Each case has its own try, so a parse failure in one entry is logged
                            // and the remaining entries are still processed.
                            try
                            {
                                //转换磅秤读数实时数据
                                Dictionary<int, double> dicScaleValue = new Dictionary<int, double>();
                                // The raw string is parsed as a decimal number with double.Parse
                                // and divided by 10^DecimalDigit; for example, "1234" with
                                // DecimalDigit 2 gives 12.34. As in the alarm handler, the first
                                // matching device with a free ClientHandle claims the value.
                                foreach (string item in dev.AddressValue.Keys)
                                {
                                    string addr = item;
                                    foreach (DeviceService.Device.Device dl in gScaleValue.listDevices)
                                    {
                                        DeviceService.Device.Device device = dl;
                                        if (device.IO_Address == addr)
                                        {
                                            if (!dicScaleValue.ContainsKey(device.ClientHandle))
                                            {
                                                dicScaleValue.Add(device.ClientHandle, double.Parse(dev.AddressValue[addr]) / Math.Pow(10, device.DecimalDigit));
                                                break;
                                            }
                                        }
                                    }

                                }

                                // ScaleValue is raised once, after all returned addresses have
                                // been converted.
                                if (eScaleRealValue != null)
                                {
                                    eScaleRealValue(DicDoubleFlagEnum.ScaleRealValue, dicScaleValue);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                            }
                            break;
                        #endregion
                        #region 测定信号
                        case "Measurement":
                            try
                            {
                                //转换磅秤测定信号实时数据
                                Dictionary<int, bool> dicMeasurement = new Dictionary<int, bool>();
                                // Flags are true only for "1". The event below is inside the outer
                                // loop, so it is raised once per returned address, each time with
                                // the dictionary filled so far. Three matching addresses produce
                                // three events holding 1, 2 and 3 entries.
                                foreach (string item in dev.AddressValue.Keys)
                                {
                                    string addr = item;
                                    foreach (DeviceService.Device.Device dl in gMeasurement.listDevices)
                                    {
                                        DeviceService.Device.Device device = dl;
                                        if (device.IO_Address == addr)
                                        {
                                            if (!dicMeasurement.ContainsKey(device.ClientHandle))
                                            {
                                                dicMeasurement.Add(device.ClientHandle, dev.AddressValue[addr] == "1" ? true : false);
                                                break;
                                            }
                                        }
                                    }
                                    if (eMeasuringSignalsRealTime != null)
                                    {
                                        eMeasuringSignalsRealTime(RealTimeFlagEnum.MeasuringSignals, dicMeasurement);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                            }
                            break;
                        #endregion
                        #region 转速
                        case "Speed":
                            try
                            {
                                //转换实时数据
                                Dictionary<int, double> dicSpeed = new Dictionary<int, double>();
                                // Uses the same decimal scaling as ScaleValue. As with
                                // Measurement, the event is raised inside the outer loop, once per
                                // returned address, with the partly filled dictionary.
                                foreach (string item in dev.AddressValue.Keys)
                                {
                                    string addr = item;
                                    foreach (DeviceService.Device.Device dl in gSpeed.listDevices)
                                    {
                                        DeviceService.Device.Device device = dl;
                                        if (device.IO_Address == addr)
                                        {
                                            if (!dicSpeed.ContainsKey(device.ClientHandle))
                                            {
                                                dicSpeed.Add(device.ClientHandle, double.Parse(dev.AddressValue[addr]) / Math.Pow(10, device.DecimalDigit));
                                                break;
                                            }
                                        }
                                    }
                                    if (eSpeedRealValue != null)
                                    {
                                        eSpeedRealValue(DicDoubleFlagEnum.Speed, dicSpeed);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                            }
                            break;
                            #endregion
                    }

                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-case try blocks, such as a null moreDeviceValue
                // list.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        #endregion

        #region 循环读取当前磅秤的排查实时值
        /// <summary>
        /// 初始化运行时实时的排量
        /// </summary>
        private void InitLoadRunRealTime()
        {
            try
            {
                // RunRealTimeValue holds every address for the combined read; the reply handler
                // sorts the values by the length of each device's Title.
                RunRealTimeGroup = deviceService.listGroups.Where(n => n.Name == "RunRealTimeValue").FirstOrDefault();
                FpRunRealTime = new FatekProtocol();
                FpRunRealTime.ReadMixedDataComplete += new PLCRespondHandler(FpRunRealTime_ReadMixedDataComplete);
                // The worker and the timeout timer form a self-restarting loop. DoWork repeats the
                // alarm and handshake reads, and RunWorkerCompleted arms the timer and sends the
                // combined read. Then either the reply handler or the timer restarts the worker.
                bRunTime = new System.ComponentModel.BackgroundWorker();
                bRunTime.DoWork += new System.ComponentModel.DoWorkEventHandler(bRunTime_DoWork);
                bRunTime.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bRunTime_RunWorkerCompleted);
                // RunWorkerCompleted uses DountdownRealTimeRunScaleValueTimeOut, so the timer must
                // be assigned before the first worker pass ends. The 200 ms sleep at the start of
                // DoWork is the only delay between this call and the timer's creation below.
                bRunTime.RunWorkerAsync();

                // AutoReset keeps its default of true, so once started this timer fires every 500
                // ms until the reply handler stops it.
                DountdownRealTimeRunScaleValueTimeOut = new Timer();
                DountdownRealTimeRunScaleValueTimeOut.Enabled = false;
                DountdownRealTimeRunScaleValueTimeOut.Interval = 500;
                DountdownRealTimeRunScaleValueTimeOut.Elapsed += new System.Timers.ElapsedEventHandler(DountdownRealTimeScaleValueTimeOut_Elapsed);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 后台线程完成读取数据的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bRunTime_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The timeout is armed before the read is sent, so a lost reply still restarts the
                // cycle. If ReadMixedData throws, the timer is already running and will restart
                // the worker.
                DountdownRealTimeRunScaleValueTimeOut.Start();
                // The address list is rebuilt from RunRealTimeGroup on every cycle.
                FpRunRealTime.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo,
                   DeviceService.CommandCode.ReadMixedData, RunRealTimeGroup.listDevices.Select(addr => addr.IO_Address).ToArray());
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 获取实时磅秤数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bRunTime_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // The 200 ms pause sets the pace of the cycle. If either delegate below is still
                // null because its Init method has not run, the call throws and is logged here.
                // The worker still completes normally in that case, so the combined read in
                // RunWorkerCompleted still goes out.
                System.Threading.Thread.Sleep(200);
                // Each cycle also repeats the load's Alarm and Handshake reads on their protocol objects.
                ReadOPCAlarm();
                ReadOPCControlPoint();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 实时获取磅秤重量的计时器超时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DountdownRealTimeScaleValueTimeOut_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // A timeout entry is logged on every elapse while no reply has arrived, which is
                // every 500 ms. The worker is restarted only when idle, so an elapse during a
                // running DoWork only writes the log.
                arrLog = new ArrayList();
                arrLog.Add("超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FlagOfMeasurement, "磅秤读数实时值");
                if (!bRunTime.IsBusy)
                {
                    bRunTime.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void DountdownRealTimeScaleValue_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
                  
        /// <summary>
        /// 读取实时排量的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpRunRealTime_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                try
                {
                    // Stopping the timeout first ends the 500 ms restarts once a reply arrives;
                    // the finally block restarts the worker instead.
                    DountdownRealTimeRunScaleValueTimeOut.Stop();

                    Dictionary<int, double> data = new Dictionary<int, double>();
                    Dictionary<int, double> data2 = new Dictionary<int, double>();
                    Dictionary<int, bool> data3 = new Dictionary<int, bool>();
                    // Every returned address is compared with every device, with no break, and the
                    // first device per ClientHandle wins. Title length picks the bucket: 2 goes to
                    // data, 3 to data2 (speed), 4 to data3 (measurement flag), and other lengths
                    // are ignored. Numbers pass through Convert16To10 and are divided by
                    // 10^DecimalDigit; for example, a converted 250 with DecimalDigit 1 gives 25.
                    // Flags are true only for "1".
                    foreach (string item in pointValue.Keys)
                    {
                        foreach (DeviceService.Device.Device dev in RunRealTimeGroup.listDevices)
                        {
                            switch (dev.Title.Length)
                            {
                                case 2://排量
                                    if (dev.IO_Address == item)
                                    {
                                        if (!data.ContainsKey(dev.ClientHandle))
                                        {
                                            data.Add(dev.ClientHandle, double.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / Math.Pow(10, dev.DecimalDigit));
                                        }
                                        else
                                        {
                                        }

                                    }
                                    else
                                    {
                                    }
                                    break;
                                case 3://转速
                                    if (dev.IO_Address == item)
                                    {
                                        if (!data2.ContainsKey(dev.ClientHandle))
                                        {
                                            data2.Add(dev.ClientHandle, double.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / Math.Pow(10, dev.DecimalDigit));
                                        }
                                        else
                                        {
                                        }

                                    }
                                    else
                                    {
                                    }
                                    break;
                                case 4://测定信号
                                    if (dev.IO_Address == item)
                                    {
                                        if (!data3.ContainsKey(dev.ClientHandle))
                                        {
                                            data3.Add(dev.ClientHandle, pointValue[item] == "1");
                                        }
                                        else
                                        {
                                        }
                                    }
                                    else
                                    {
                                    }
                                    break;
                            }
                        }
                    }
                    // All three events are raised on every reply, even with empty dictionaries, in
                    // the order scale value, measurement, speed.
                    if (eScaleRealValue != null)
                    {
                        eScaleRealValue(DicDoubleFlagEnum.ScaleRealValue, data);

                    }
                    //测定信号
                    if (eMeasuringSignalsRealTime != null)
                    {
                        eMeasuringSignalsRealTime(RealTimeFlagEnum.MeasuringSignals, data3);
                    }
                    if (eSpeedRealValue != null)
                    {
                        eSpeedRealValue(DicDoubleFlagEnum.Speed, data2);
                    }

                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                }
            }
            finally
            {

                // This runs even when parsing throws, so the cycle continues after a bad reply.
                // The IsBusy check avoids the InvalidOperationException that RunWorkerAsync throws
                // on a busy worker, which occurs when the timeout has already restarted it.
                if (!bRunTime.IsBusy)
                {
                    bRunTime.RunWorkerAsync();
                }
            }
        }
        #endregion

        #region 循环读取当前磅秤的读数实时值
        /// <summary>
        /// 实时读取数据使用的计时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DountdownRealTimeReadValue_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // The timeout is armed for every step. The scale value and speed reply handlers
                // stop it and start DountdownRealTimeReadValue again, while
                // DountdownRealTimeReadValueTimeOut_Elapsed restarts that timer if no reply comes.
                DountdownRealTimeReadValueTimeOut.Start();

                // The state is advanced before the read is sent, so the next tick moves on to the
                // following read even if this one throws. The order is ScaleValue, Speed,
                // Measuring, then back to ScaleValue.
                switch (RunRealTimeEnum)
                {
                    case RealTimeFlowEnum.ScaleValue:
                        RunRealTimeEnum = RealTimeFlowEnum.Speed;
                        ReadScaleRealValue();
                        break;
                    case RealTimeFlowEnum.Speed:
                        RunRealTimeEnum = RealTimeFlowEnum.Measuring;
                        ReadScaleSpeed();
                        break;
                    case RealTimeFlowEnum.Measuring:
                        RunRealTimeEnum = RealTimeFlowEnum.ScaleValue;
                        ReadMeasuringFlag();
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 读信号标志的超时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DountdownRealTimeReadValueTimeOut_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FlagOfMeasurement, "超时");
                // Restarts the step timer so the round robin continues after a missed reply.
                DountdownRealTimeReadValue.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 读取实时的排量
        /// </summary>
        private void ReadScaleRealValue()
        {
            try
            {
                // Uses the RealTimeGroup entry titled ScaleValue for the start address and length.
                // If there is none, dev is null, the exception is logged, no read is sent, and
                // only the timeout moves the cycle on.
                DeviceService.Device.Device dev = RealTimeGroup.listDevices.Where(t => t.Title == "ScaleValue").FirstOrDefault();
                FpRealTimeScaleValue.ReadSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo,
                   DeviceService.CommandCode.ReadRegisters, dev.IO_Address, dev.Length);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 读取实时的速度
        /// </summary>
        private void ReadScaleSpeed()
        {
            try
            {
                // Same lookup pattern for the Speed entry, read as registers with the same null
                // behavior.
                DeviceService.Device.Device dev = RealTimeGroup.listDevices.Where(t => t.Title == "Speed").FirstOrDefault();
                FpRealTimeSpeed.ReadSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo,
                   DeviceService.CommandCode.ReadRegisters, dev.IO_Address, dev.Length);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 读取测定信号
        /// </summary>
        private void ReadMeasuringFlag()
        {
            try
            {
                // Same lookup pattern for the Measurement entry.
                DeviceService.Device.Device dev = RealTimeGroup.listDevices.Where(t => t.Title == "Measurement").FirstOrDefault();

                // Measurement flags are read with ReadDiscreteData, while scale value and speed
                // use ReadRegisters.
                FpRealTimeMeasurement.ReadSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo,
                   DeviceService.CommandCode.ReadDiscreteData, dev.IO_Address, dev.Length);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 创建实时读取opc的磅秤读数实时值
        /// </summary>
        private void InitLoadOPCScaleRealValue()
        {
            try
            {
                // Only wires the handler and the mapping group; the read itself is sent by
                // ReadScaleRealValue from the round robin. gScaleValue is looked up by the same
                // name as in InitLoadRealTime.
                FpRealTimeScaleValue = new FatekProtocol();
                FpRealTimeScaleValue.ReadSeriesDataComplete += new PLCRespondHandler(FpRealTimeScaleValue_ReadSeriesDataComplete);
                gScaleValue = deviceService.listGroups.Where(n => n.Name == "ScaleValue").FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 实时获取opc的磅秤读数实时值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpRealTimeScaleValue_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The step timer is restarted and the timeout stopped before parsing, so the next
                // round-robin read is scheduled even if parsing then throws.
                DountdownRealTimeReadValue.Start();
                DountdownRealTimeReadValueTimeOut.Stop();
                Dictionary<int, double> Data = new Dictionary<int, double>();
                foreach (string item in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device dev in gScaleValue.listDevices)
                    {
                        if (dev.IO_Address == item)
                        {
                            if (!Data.ContainsKey(dev.ClientHandle))
                            {
                                // Values pass through Convert16To10 before the 10^DecimalDigit
                                // scaling. The MoreDeviceRead path above instead parses the string
                                // directly.
                                Data.Add(dev.ClientHandle, double.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / Math.Pow(10, dev.DecimalDigit));
                                break;
                            }
                        }
                    }
                }
                if (eScaleRealValue != null)
                {
                    eScaleRealValue(DicDoubleFlagEnum.ScaleRealValue, Data);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 创建实时读取opc的磅秤转速
        /// </summary>
        private void InitLoadOPCScaleSpeed()
        {
            try
            {
                // Only wires the handler and the mapping group; ReadScaleSpeed sends the read.
                FpRealTimeSpeed = new FatekProtocol();
                FpRealTimeSpeed.ReadSeriesDataComplete += new PLCRespondHandler(FpRealTimeSpeed_ReadSeriesDataComplete);
                gSpeed = deviceService.listGroups.Where(n => n.Name == "Speed").FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 实时获取opc的磅秤转速
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpRealTimeSpeed_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // As in the scale value handler, the next step is scheduled before parsing.
                DountdownRealTimeReadValue.Start();
                DountdownRealTimeReadValueTimeOut.Stop();
                Dictionary<int, double> Data = new Dictionary<int, double>();
                foreach (string item in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device dev in gSpeed.listDevices)
                    {
                        if (dev.IO_Address == item)
                        {
                            if (!Data.ContainsKey(dev.ClientHandle))
                            {
                                Data.Add(dev.ClientHandle, double.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / Math.Pow(10, dev.DecimalDigit));
                                break;
                            }
                        }
                    }
                }
                if (eSpeedRealValue != null)
                {
                    eSpeedRealValue(DicDoubleFlagEnum.Speed, Data);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        #endregion

        #endregion

        #region 寸动重量

        #region 从PLC获取重量
        /// <summary>                                                                  
        /// Opc当前重量数据读取完成事件                                               
        /// </summary>                                                                 
        /// <param name="sender"></param>                                              
        /// <param name="pointValue"></param>                                          
        private void Scale_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Each returned address is mapped to its DataInchPEGroup device, keyed by
            // ClientHandle, and scaled by 10^DecimalDigit after Convert16To10. There is no
            // try/catch here, so a non-numeric Title or value throws to whatever raised the
            // completion event.
            Dictionary<int, double> dicValue = new Dictionary<int, double>();
            int dataInchPEID = 0;
            foreach (string item in pointValue.Keys)
            {
                foreach (DeviceService.Device.Device Device in DataInchPEGroup.listDevices)
                {
                    if (item == Device.IO_Address)
                    {
                        // Overwritten on every match, so the ID raised is that of the last matched
                        // address, or 0 if none matched.
                        dataInchPEID = int.Parse(Device.Title);
                        int ClientHandle = Device.ClientHandle;
                        if (!dicValue.ContainsKey(ClientHandle))
                        {
                            double val = double.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / Math.Pow(10, Device.DecimalDigit);
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("获取{0}桶的寸动重量成功,重量时间{1}", Device.ClientHandle, val));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FlagOfMeasurement, LogTypeName);
                            dicValue.Add(ClientHandle, val);
                        }
                        // Breaks after the first device with this address, whether or not its
                        // handle was new, so a value whose handle is already present is dropped.
                        break;
                    }
                }
            }
            arrLog = new ArrayList();
            arrLog.Add("触发获取桶的寸动重量成功事件");
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FN, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FlagOfMeasurement));
            // Raised even when nothing matched, with ID 0 and an empty dictionary.
            if (eTankInchComplete != null)
            {
                eTankInchComplete(dataInchPEID, dicValue);
            }
        }

        /// <summary>                                                    
        /// 从plc获取当前的一组数据值成功的完成事件                     
        /// </summary>                                                   
        /// <param name="sender"></param>                                
        /// <param name="pointValue"></param>                          
        private void Scale_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                //磅秤当前重量
                Dictionary<int, double> dicValue = new Dictionary<int, double>();
                // Stays 0 when no returned address matches a DataInchPEGroup device.
                int dataInchPEID = 0;
                foreach (string item in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device Device in DataInchPEGroup.listDevices)
                    {

                        if (item == Device.IO_Address)
                        {
                            // Handles are paired: ClientHandle % 2 gives the key (1 for odd, 0 for
                            // even) and Ceiling(handle / 2) gives the ID. Handles 3 and 4 both map
                            // to ID 2, with keys 1 and 0. Only two keys exist, so the dictionary
                            // holds at most two values, and the first address to claim a key wins.
                            int ClientHandle = Device.ClientHandle % 2;
                            dataInchPEID = (int)Math.Ceiling(Device.ClientHandle / 2D);
                            if (!dicValue.ContainsKey(ClientHandle))
                            {
                                // For example, a converted value of 1500 with DecimalDigit 2 gives
                                // 15.
                                double val = double.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / Math.Pow(10, Device.DecimalDigit);
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("获取{0}桶的寸动重量成功,重量{1}", Device.ClientHandle, val));
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FlagOfMeasurement, LogTypeName);
                                dicValue.Add(ClientHandle, val);
                            }
                            break;
                        }
                    }
                }
                arrLog = new ArrayList();
                arrLog.Add("触发获取桶的寸动重量成功事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FN, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FlagOfMeasurement));

                // dataInchPEID comes from the last matched device, so if one reply covers several
                // pairs, the last pair's ID is raised with whichever values claimed keys 0 and 1
                // first.
                if (eTankInchComplete != null)
                {
                    eTankInchComplete(dataInchPEID, dicValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion
        #endregion
    }
}
