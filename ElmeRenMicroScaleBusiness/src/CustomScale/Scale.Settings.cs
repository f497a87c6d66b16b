/*
 * Reads and writes the scale's PLC settings. Each setting kind has its own FatekProtocol client,
 * and that client's read and write completion events go to a dedicated handler. Read handlers
 * match the returned point addresses against the devices of a named group from deviceService. They
 * turn the strings into scaled doubles or on/off flags keyed by each device's ClientHandle and
 * pass them to eGetDoubleParameterComplete or eGetBoolenParameterComplete. Write handlers log and
 * raise eSaveParameterComplete. The Init methods create the clients and look up the groups, so
 * they must run before any read or write, and the alarm and barcode writes run on tasks gated by
 * the isPCAlarm and isBarcodeCodeScanning flags.
 */
using System;
using System.Collections;
using System.Windows.Markup;
using ElmeRen.MicroScale.Business.Common;
using System.Collections.Generic;
using DeviceService.Device;
using DeviceServiceEx.NetWork.ReceiveEvent;
using System.Linq;
using AutoScale.Model;
using System.Data;
using DeviceService;
using System.Timers;
using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business;
using DeviceService.NetWork.ReceiveEvent;
using System.Windows.Threading;
using System.Windows;
using System.Threading;
using DeviceServiceEx;
using System.Threading.Tasks;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using Common;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    /// <summary>
    /// Scale 主控类
    /// </summary>
    partial class Scale
    {
        #region 设定
        /// <summary>
        /// 气锤振动时间
        /// </summary>
        #region 气锤振动开时间

        /// <summary>
        /// FP写入完成回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpVibrationOpen_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The handler ignores both sender and the returned points: reaching it is treated as
            // success, so it only logs and sends the VibrationOpen save notice.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("保存气锤振动开时间 成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                if (eSaveParameterComplete != null)
                {
                    eSaveParameterComplete(SystemSettingTypeEnum.VibrationOpen);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// FP读取完成回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpVibrationOpen_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Unlike the other double reads, this one does nothing when either the listener or
                // the group is missing. It writes no log, raises no event and throws nothing, so
                // an absent "VibrationOpen" group makes the read silent.
                if (eGetDoubleParameterComplete != null && VibrationOpenGroup != null)
                {
                    Dictionary<int, double> vv = new Dictionary<int, double>();
                    // Each returned address is compared with every device in the group. Addresses
                    // with no matching device are dropped, and devices missing from the reply get
                    // no entry, so listeners must not expect one entry per device.
                    foreach (string str in pointValue.Keys)
                    {
                        foreach (DeviceService.Device.Device devService in VibrationOpenGroup.listDevices)
                        {
                            if (str == devService.IO_Address)
                            {
                                // The raw string goes through Convert16To10, is parsed as a double
                                // and divided by 10 to the power of DecimalDigit. For example, a
                                // converted 1234 with DecimalDigit 2 gives 12.34, and with
                                // DecimalDigit 0 it stays 1234. A repeated ClientHandle makes Add
                                // throw, which lands in the catch, and then no event is raised.
                                vv.Add(((DeviceService.Device.Device)devService).ClientHandle, double.Parse(Function.GetIns().Convert16To10(pointValue[str]).ToString()) / Math.Pow(10, ((DeviceService.Device.Device)devService).DecimalDigit));
                            }
                        }
                    }

                    // An empty reply still raises the event, with an empty map.
                    eGetDoubleParameterComplete(SystemSettingTypeEnum.VibrationOpen, vv);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }
        #endregion

        #region  气锤振动关时间

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoadVibrationClose()
        {
            // FirstOrDefault leaves VibrationCloseGroup null when no group is named
            // "VibrationClose", but the client is still created and wired. Each setting owns a
            // separate FatekProtocol, which is why its handlers never need to inspect sender to
            // tell settings apart.
            try
            {
                //参数设值
                VibrationCloseGroup = deviceService.listGroups.Where(n => n.Name == "VibrationClose").FirstOrDefault();

                FpVibrationClose = new FatekProtocol();
                FpVibrationClose.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpVibrationClose_ReadMixedDataComplete);
                FpVibrationClose.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpVibrationClose_WriteMixedDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void FpVibrationClose_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // As with every write completion here, the returned points are not examined:
                // reaching the handler is enough to log success and notify with the VibrationClose
                // kind.
                arrLog = new ArrayList();
                arrLog.Add(string.Format("保存气锤振动关时间 成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                if (eSaveParameterComplete != null)
                {
                    eSaveParameterComplete(SystemSettingTypeEnum.VibrationClose);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void FpVibrationClose_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The success line is logged before any parsing, so it appears even when the
                // conversion below throws and no event follows.
                arrLog = new ArrayList();
                arrLog.Add(string.Format("获取气锤振动关时间成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                Dictionary<int, double> vv = new Dictionary<int, double>();
                foreach (string str in pointValue.Keys)
                {
                    // VibrationCloseGroup is dereferenced without a check, so a missing group ends
                    // in the catch with only an error log and nothing sent to listeners.
                    foreach (DeviceService.Device.Device devService in VibrationCloseGroup.listDevices)
                    {
                        if (str == devService.IO_Address)
                        {
                            vv.Add(((DeviceService.Device.Device)devService).ClientHandle, double.Parse(Function.GetIns().Convert16To10(pointValue[str]).ToString()) / Math.Pow(10, ((DeviceService.Device.Device)devService).DecimalDigit));
                        }
                    }
                }

                if (eGetDoubleParameterComplete != null)
                {
                    eGetDoubleParameterComplete(SystemSettingTypeEnum.VibrationClose, vv);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);


            }
        }
        #endregion
        #endregion

        #region 计量超时

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoadMeasuringTimeout()
        {
            // The group named "MeasuringTimeout" supplies the devices whose IO_Address selects the
            // returned points and whose DecimalDigit sets their scaling.
            try
            {
                //参数设值
                MeasuringTimeoutGroup = deviceService.listGroups.Where(n => n.Name == "MeasuringTimeout").FirstOrDefault();

                FpMeasuringTimeout = new FatekProtocol();
                FpMeasuringTimeout.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpMeasuringTimeout_ReadMixedDataComplete);
                FpMeasuringTimeout.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpMeasuringTimeout_WriteMixedDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Reports the MeasuringTimeout kind on save, whatever points the reply carries.
        /// </summary>
        private void FpMeasuringTimeout_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("保存计量超时时间 成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                if (eSaveParameterComplete != null)
                {
                    eSaveParameterComplete(SystemSettingTypeEnum.MeasuringTimeout);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void FpMeasuringTimeout_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("获取计量超时时间成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                Dictionary<int, double> vv = new Dictionary<int, double>();
                foreach (string str in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device devService in MeasuringTimeoutGroup.listDevices)
                    {
                        if (str == devService.IO_Address)
                        {
                            // Same scaling rule as the other double reads: with DecimalDigit 1, a
                            // converted 600 becomes 60.0.
                            vv.Add(((DeviceService.Device.Device)devService).ClientHandle, double.Parse(Function.GetIns().Convert16To10(pointValue[str]).ToString()) / Math.Pow(10, ((DeviceService.Device.Device)devService).DecimalDigit));
                        }
                    }
                }

                if (eGetDoubleParameterComplete != null)
                {
                    eGetDoubleParameterComplete(SystemSettingTypeEnum.MeasuringTimeout, vv);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }
        #endregion

        #region 其他参数

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoadOtherSystemParameter()
        {
            // A single group, "OtherSystemParameter", holds several unrelated parameters; they
            // share one client and one pair of handlers.
            try
            {
                //参数设值
                OtherSystemParameterGroup = deviceService.listGroups.Where(n => n.Name == "OtherSystemParameter").FirstOrDefault();

                FpOtherSystemParameter = new FatekProtocol();
                FpOtherSystemParameter.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpOtherSystemParameter_ReadMixedDataComplete);
                FpOtherSystemParameter.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpOtherSystemParameter_WriteMixedDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void FpOtherSystemParameter_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("保存其他参数 成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                if (eSaveParameterComplete != null)
                {
                    eSaveParameterComplete(SystemSettingTypeEnum.OtherSystemParameter);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void FpOtherSystemParameter_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("获取其他参数成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                Dictionary<int, double> vv = new Dictionary<int, double>();
                foreach (string str in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device devService in OtherSystemParameterGroup.listDevices)
                    {
                        if (str == devService.IO_Address)
                        {
                            // All devices of OtherSystemParameterGroup are reported under one
                            // SystemSettingTypeEnum kind, so listeners tell these parameters apart
                            // only by ClientHandle.
                            vv.Add(((DeviceService.Device.Device)devService).ClientHandle, double.Parse(Function.GetIns().Convert16To10(pointValue[str]).ToString()) / Math.Pow(10, ((DeviceService.Device.Device)devService).DecimalDigit));
                        }
                    }
                }

                if (eGetDoubleParameterComplete != null)
                {
                    eGetDoubleParameterComplete(SystemSettingTypeEnum.OtherSystemParameter, vv);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }


        #endregion
        #region 机台类型

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoadMachineType()
        {
            // MachineType points are on/off values, so its read handler reports through the bool
            // event rather than the double one.
            try
            {
                //参数设值
                MachineTypeGroup = deviceService.listGroups.Where(n => n.Name == "MachineType").FirstOrDefault();

                FpMachineType = new FatekProtocol();
                FpMachineType.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpMachineType_ReadMixedDataComplete);
                FpMachineType.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpMachineType_WriteMixedDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void FpMachineType_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("保存机台类型 成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                if (eSaveParameterComplete != null)
                {
                    eSaveParameterComplete(SystemSettingTypeEnum.MachineType);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void FpMachineType_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("获取机台类型成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                Dictionary<int, bool> vv = new Dictionary<int, bool>();
                foreach (string str in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device devService in MachineTypeGroup.listDevices)
                    {
                        if (str == devService.IO_Address)
                        {
                            // Only the exact string "1" becomes true, and anything else, such as
                            // "0" or " 1", becomes false. Neither Convert16To10 nor DecimalDigit
                            // applies to these points.
                            vv.Add(((DeviceService.Device.Device)devService).ClientHandle, pointValue[str] == "1" ? true : false);
                        }
                    }
                }

                if (eGetBoolenParameterComplete != null)
                {
                    eGetBoolenParameterComplete(SystemSettingTypeEnum.MachineType, vv);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }
        #endregion


        #region 下料方式

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoadBlankingWay()
        {
            // Besides the client, a DeviceServiceEx.Dountdown is built with the argument 10 and
            // wired to DountdownBlankingWay_TimeElapsedComplete. The read handler stops it and its
            // elapsed handler asks for the parameter again, so it bounds the wait for a read
            // reply.
            try
            {
                //参数设值
                BlankingWayGroup = deviceService.listGroups.Where(n => n.Name == "BlankingWay").FirstOrDefault();

                FpBlankingWay = new FatekProtocol();
                FpBlankingWay.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpBlankingWay_ReadMixedDataComplete);
                FpBlankingWay.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpBlankingWay_WriteMixedDataComplete);

                DountdownBlankingWay = new DeviceServiceEx.Dountdown(10);
                DountdownBlankingWay.TimeElapsedComplete += new DountdownEventArgs(DountdownBlankingWay_TimeElapsedComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void FpBlankingWay_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("保存下料方式 成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                if (eSaveParameterComplete != null)
                {
                    // Blanking-way completions are reported under
                    // SystemSettingTypeEnum.BucketType, both here on save and in the read handler,
                    // so listeners see that kind for this setting.
                    eSaveParameterComplete(SystemSettingTypeEnum.BucketType);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void FpBlankingWay_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The flag is set and the countdown stopped before logging or parsing. This means
                // the timeout path cannot start a second read for a reply that has already
                // arrived, even if the parsing below throws.
                isParameter = true;
                DountdownBlankingWay.Stop();


                arrLog = new ArrayList();
                arrLog.Add(string.Format("获取下料方式成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                Dictionary<int, bool> vv = new Dictionary<int, bool>();
                foreach (string str in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device devService in BlankingWayGroup.listDevices)
                    {
                        if (str == devService.IO_Address)
                        {
                            // The same "1"-only rule as the other flag reads decides each device's
                            // value.
                            vv.Add(((DeviceService.Device.Device)devService).ClientHandle, pointValue[str] == "1" ? true : false);
                        }
                    }
                }

                if (eGetBoolenParameterComplete != null)
                {
                    eGetBoolenParameterComplete(SystemSettingTypeEnum.BucketType, vv);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }

        /// <summary>
        /// 倒退计时完毕事件处理
        /// </summary>
        /// <param name="ActionEventArgs">参数</param>
        void DountdownBlankingWay_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // The handler acts only when exactly one argument is passed; a null or longer
                // array is ignored and no new read is made.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 1)
                {
                    // The argument is turned into text and parsed as an int, then cast to
                    // SystemSettingTypeEnum to choose what MGetParameter reads again. A
                    // non-integer value throws here, skips the new read and is only logged.
                    int DeviceClientHandle = int.Parse(ActionEventArgs[0].ToString());

                    // isParameter ends up true on both a timeout and a normal reply, so
                    // MGetParameter runs from the same state either way.
                    isParameter = true;
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("获取下料方式失败,超时"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                    MGetParameter((SystemSettingTypeEnum)DeviceClientHandle);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }

        /// <summary>
        /// 下料方式数据值的处理
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        private void BlankingWayDataChangeHandler(object subscriptionHandle, object requestHandle, DeviceServiceEx.Device.Item[] values)
        {
            try
            {
                if (values != null)
                {
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        #region 空桶试机
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoadEmptyMachine()
        {
            try
            {
                //参数设值
                EmptyMachineGroup = deviceService.listGroups.Where(n => n.Name == "EmptyMachine").FirstOrDefault();

                FpEmptyMachine = new FatekProtocol();
                FpEmptyMachine.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpEmptyMachine_ReadMixedDataComplete);
                FpEmptyMachine.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpEmptyMachine_WriteMixedDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        private void FpEmptyMachine_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The read reports through eGetBoolenParameterComplete under EmptyMachine; a
                // missing EmptyMachineGroup makes the loop throw, leaving only the success log and
                // an error log.
                arrLog = new ArrayList();
                arrLog.Add(string.Format("获取空桶试机成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                Dictionary<int, bool> vv = new Dictionary<int, bool>();
                foreach (string str in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device devService in EmptyMachineGroup.listDevices)
                    {
                        if (str == devService.IO_Address)
                        {
                            vv.Add(((DeviceService.Device.Device)devService).ClientHandle, pointValue[str] == "1" ? true : false);
                        }
                    }
                }

                if (eGetBoolenParameterComplete != null)
                {
                    eGetBoolenParameterComplete(SystemSettingTypeEnum.EmptyMachine, vv);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }

        private void FpEmptyMachine_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("保存空桶试机 成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);

                if (eSaveParameterComplete != null)
                {
                    // The save notice carries the EmptyMachine kind that the read handler above
                    // also uses.
                    eSaveParameterComplete(SystemSettingTypeEnum.EmptyMachine);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion
       


        #region PC Alarm 写入报警信号，ON 为1 OFF 为0

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoadPCAlarm()
        {
            // The alarm client only gets a WriteSeriesDataComplete handler and has no group
            // lookup, since its device type and bit addresses come from the FpPCAlarm enums.
            try
            {
                FpPCAlarm = new FatekProtocol();
                FpPCAlarm.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPCAlarm_WriteSeriesDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Writes the alarm state with the SetM write type under the PCAlarm device type. true
        /// targets the PCAlarm_ON bit address and false the PCAlarm_OFF one.
        /// </summary>
        public void MPCAlarmWrite(bool value)
        {
            try
            {
                // isPCAlarm gates alarm writes: while it is false, the request is only logged and
                // dropped, not queued. The completion handler and the catch below set it back to
                // true.
                if (!isPCAlarm)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("写入报警值过程中........"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);
                }
                else
                {
                    // ConnectPLC runs on a new Task so the caller is not held during the PLC
                    // exchange, and the empty dictionary means no mixed point values go with the
                    // bit write. The catch below covers only creating and starting the task; an
                    // exception thrown inside ConnectPLC stays on the task.
                    Task tsk = new Task(new Action(() =>
                    {
                        FpPCAlarm.ConnectPLC(deviceService.Synchronou, FatekProtocol.WriteTypeEnum.SetM, (int)FpPCAlarm_DeviceTypeEnum.PCAlarm,
                        value ? ((int)FpPCAlarm_BitAddressEnum.PCAlarm_ON).ToString() : ((int)FpPCAlarm_BitAddressEnum.PCAlarm_OFF).ToString(),
                        new object[] { (int)FpPCAlarm_DeviceTypeEnum.PCAlarm },
                        1, new Dictionary<string, string>()
                    { 
                         
                    }
                        );
                    }));
                    tsk.Start();

                }

            }
            catch (Exception ex)
            {
                // A failure to create or start the write reopens the gate so later alarm writes
                // are not dropped.
                isPCAlarm = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void FpPCAlarm_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The gate is reopened before logging, so the next MPCAlarmWrite can proceed even
                // if the log write throws.
                this.isPCAlarm = true;
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC Alarm   成功"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, this.LogTypeName);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }


        #endregion


        #region 扫描条码
        //写条码
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoadBarcodeCodeScanning()
        {
            // Four separate clients are created so each kind of write reports to its own handler.
            // They cover the mixed flag-and-bucket write, the bucket reset, the flag reset and the
            // bucket number series write.
            try
            {
                //参数设值
                BarcodeCodeScanningGroup = deviceService.listGroups.Where(n => n.Name == "BarcodeCodeScanning").FirstOrDefault();

                FpBarcodeCodeScanning = new FatekProtocol();
                FpBarcodeCodeScanning.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpBarcodeCodeScanning_WriteMixedDataComplete);

                FpScanResetBucket = new FatekProtocol();
                FpScanResetBucket.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpScanResetBucket_WriteSeriesDataComplete);

                FpScanResetFlag = new FatekProtocol();
                FpScanResetFlag.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpScanResetFlag_WriteSeriesDataComplete);


                FpBarcodeCodeBucketNo = new FatekProtocol();
                FpBarcodeCodeBucketNo.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpBarcodeCodeBucketNo_WriteSeriesDataComplete);

                //桶号复位计时器
                BucketNOTimer = new System.Timers.Timer();
                // All three timers are created disabled, so their Elapsed handlers run only after
                // something starts them; ScanTimeOutTimer, for instance, is started by each
                // barcode write.
                BucketNOTimer.Enabled = false;
                // The bucket number timer waits 8000 ms, four times the 2000 ms used by the
                // scan-OK and scan-timeout timers below.
                BucketNOTimer.Interval = 8000;
                BucketNOTimer.Elapsed += new System.Timers.ElapsedEventHandler(BucketNOTimer_Elapsed);


                //扫描完成时候的计时器
                ScanBarcodeOKTimer = new System.Timers.Timer();
                ScanBarcodeOKTimer.Enabled = false;
                ScanBarcodeOKTimer.Interval = 2000;
                ScanBarcodeOKTimer.Elapsed += new System.Timers.ElapsedEventHandler(ScanBarcodeOKTimer_Elapsed);

                //扫描计时器超时时间
                ScanTimeOutTimer = new System.Timers.Timer();
                ScanTimeOutTimer.Enabled = false;
                // This interval is the longest a barcode write can hold the isBarcodeCodeScanning
                // gate when no completion arrives, counted from the moment the write is issued.
                ScanTimeOutTimer.Interval = 2000;//2秒
                ScanTimeOutTimer.Elapsed += new System.Timers.ElapsedEventHandler(ScanTimeOutTimer_Elapsed);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Builds the point map for a finished scan and passes it to BarcodeCodeScanningWrite. The
        /// BarcodeScanningOK key with value 1 is added only when ScanOK is true, and BucketNo with
        /// the bucket number is always added.
        /// </summary>
        public void MScanBarcodeComplete(int BucketNO, bool ScanOK)
        {
            try
            {
                Dictionary<string, int> dict = new Dictionary<string, int>();
                if (ScanOK)
                {
                    dict.Add("BarcodeScanningOK", 1);
                }
                dict.Add("BucketNo", BucketNO);

                arrLog = new ArrayList();
                // The entry goes to the log named by the Barcode description joined with
                // LogTypeName, the same log the barcode completion handlers write to, and records
                // the machine LineNo with both values.
                arrLog.Add(string.Format("机台{0},扫描完成写入旗标和桶号{1},扫描完成旗标{2}============================================================", LineNo, BucketNO, ScanOK));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode) + this.LogTypeName);

                BarcodeCodeScanningWrite(dict);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        ///  写入
        ///    新的机台程序
        ///当将条码扫描的值写入PLC条码控制区，
        /// （1）扫描完成标记置”1”,锅炉程序复位扫描完成标记置”0”。
        /// （2）取桶号转换为16进制写入二、新的机台
        /// </summary>
        /// <param name="dicValue"></param>
        private void BarcodeCodeScanningWrite(Dictionary<string, int> dicValue)
        {
            try
            {
                // isBarcodeCodeScanning acts as a busy gate. While it is false a write is still
                // outstanding, so this request is only logged and then dropped, not queued. It is
                // set back to true by any of the three completion callbacks, by the scan timeout
                // (a write the PLC never answers) or by an exception here.
                if (!isBarcodeCodeScanning)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("写入扫描旗标过程中........"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode) + this.LogTypeName);
                }
                else
                {
                    Task task = new Task(new Action(
                        () =>
                        {
                            // The first key the dictionary enumerates serves as the start address
                            // passed to ConnectPLC and as one of the two points written. Its int
                            // value is converted by function.Convert10To16 with width 4, and the
                            // second point writes "0" at the DM26 address.
                            FpBarcodeCodeScanning.ConnectPLC(deviceService.Synchronou, FatekProtocol.WriteTypeEnum.SetR,
                            //设备--》DM
                                                   (int)FpBarcodeCodeScanning_DeviceTypeEnum.DM25, dicValue.Keys.FirstOrDefault(),
                                                   new object[] { (int)FpBarcodeCodeScanning_DeviceTypeEnum.DM26 },
                                                   1, new Dictionary<string, string>()
                                               {    
                                                   { dicValue.Keys.FirstOrDefault(), function.Convert10To16(dicValue[dicValue.Keys.FirstOrDefault()], 4) },
                                                    { ((int)FpBarcodeCodeScanning_DeviceTypeEnum.DM26).ToString(), "0" }
                                               }
                                                );
                        }));
                    // The gate is closed and the timeout restarted before the task starts. If the
                    // task started first, a fast completion could reopen the gate only for this
                    // line to close it again, blocking writes until the timeout. Calling Stop then
                    // Start restarts the full 2000 ms interval.
                    isBarcodeCodeScanning = false;
                    ScanTimeOutTimer.Stop();
                    ScanTimeOutTimer.Start();
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                // If building or starting the write throws, the gate is reopened so the next scan
                // can still write.
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }

        private void FpScanResetFlag_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Any of the three write completions reopens the gate and stops the timeout, so
                // the next write is allowed whichever write finished.
                isBarcodeCodeScanning = true;
                ScanTimeOutTimer.Close();
                ScanTimeOutTimer.Stop();

                arrLog = new ArrayList();
                arrLog.Add(string.Format("扫描完成旗标复位成功 Scan"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode) + this.LogTypeName);
            }
            catch (Exception ex)
            {
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }

        private void FpScanResetBucket_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Same gate release as the flag reset, here after the bucket reset write
                // completes.
                isBarcodeCodeScanning = true;
                ScanTimeOutTimer.Close();
                ScanTimeOutTimer.Stop();
                arrLog = new ArrayList();
                arrLog.Add(string.Format("桶号复位成功  Bucket"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode) + this.LogTypeName);
            }
            catch (Exception ex)
            {
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }

        private void FpBarcodeCodeScanning_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The gate is reopened before anything else, so a failure in logging or in the
                // follow-up countdowns still lets the next scan write.
                isBarcodeCodeScanning = true;
                ScanTimeOutTimer.Close();
                ScanTimeOutTimer.Stop();
                arrLog = new ArrayList();
                arrLog.Add(string.Format("扫描成功，写入桶号和扫描完成旗标成功 Scan Bucket"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.OperateReadme, TypeHelper.GetIns().GetDescription(LogTypeEnum.Barcode) + this.LogTypeName);

                // Only the mixed write of the flag and bucket number starts the follow-up
                // countdowns; the two reset completions start no timer.
                ScanBarcodeOKCountdown();
                BucketNOTimerCountdown();
            }
            catch (Exception ex)
            {
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        #region 事件及数据结构

        /// <summary>
        /// Raised by every write completion with only the setting kind; listeners get no
        /// information about which points were written.
        /// </summary>
        public delegate void SaveParameterActionEventArgs(SystemSettingTypeEnum ActionEventArgs);

        /// <summary>
        /// Carries the setting kind and a map from device ClientHandle to the value already divided
        /// by 10 to the power of DecimalDigit.
        /// </summary>
        public delegate void GetDoubleValueEventArgs(SystemSettingTypeEnum typeHandle, Dictionary<int, double> ActionEventArgs);

        /// <summary>
        /// Carries the setting kind and a map from device ClientHandle to a flag that is true only
        /// when the PLC point read exactly "1".
        /// </summary>
        public delegate void GetBoolenValueEventArgs(SystemSettingTypeEnum typeHandle, Dictionary<int, bool> ActionEventArgs);

        #endregion
    }
}
