/*
 * Runs the scale's PLC exchanges over FatekProtocol objects. These cover formula-write replies and
 * timeouts, a weight read with a request/receive handshake, writes of the next-measuring flag,
 * real-time measuring-signal reads, per-bucket weight reads and delayed top-up weight reads. Each
 * reply handler matches reply keys to device IO addresses and builds a dictionary keyed by
 * ClientHandle, which it passes to an event. Dountdown timers are started before a request and
 * stopped on its reply; a timeout logs and reissues the request. The isBucketWeighingRead and
 * isNextMeasuringFlag gates allow one request at a time, and the InitLoad methods must run before
 * the public M methods.
 */
using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.CustomModel;
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    partial class Scale
    {
        #region 配方写入
        /// <summary>
        /// 配方处理
        /// </summary>
        /// <param name="strAddress">配方设备名称Array</param>
        /// <param name="strValue">配方设备名称值 Array</param>
        /// <returns>配方设备 2维数组重构</returns>
        private string[,] FinishingFormulaAddress(string[] strAddress, string[] strValue)
        {
            // Builds an N×2 table with one row per address, putting the address in column 0 and
            // the value at the same index in column 1. For example, addresses [A,B,C] with values
            // [1,2] give {A,1},{B,2},{C,null}. Values past the address count are dropped, and a
            // null array makes the method log and return null.
            try
            {
                string[,] FormulaAddress = new string[strAddress.Length, 2];
                for (int i = 0; i < FormulaAddress.GetLength(0); i++)
                {
                    // The row count equals strAddress.Length, so this test always passes. Only the
                    // strValue test can leave a value cell null.
                    if (strAddress.Length > i)
                        FormulaAddress[i, 0] = strAddress[i];
                    if (strValue.Length > i)
                        FormulaAddress[i, 1] = strValue[i];
                }
                return FormulaAddress;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
                return null;
            }
        }

        /// <summary>
        /// PLC接收PC配方Fatek无线模块回复事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoad_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The reply is matched to a pending formula entry by all its keys joined in
                // write order. An empty reply matches no entry.
                FormulaSetCompleteModel formulaCompleteItem = listSetFormula.Where(w => w.IO_Address == string.Join("", pointValue.Keys)).FirstOrDefault();
                // A reply that matches no entry marks nothing. The completion check below still
                // runs, so an empty listSetFormula counts as fully written.
                if (formulaCompleteItem != null)
                {
                    formulaCompleteItem.isSetComplete = true;
                }

                // Runs only once every pending entry has been acknowledged. Stopping the timer
                // here keeps the timeout handler from rewriting a formula that has already been
                // confirmed.
                if (listSetFormula.Where(w => w.isSetComplete == false).Count() == 0)
                {
                    DountdownFormula.Stop();
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                    if (ePCFormulaWriteComplete != null)
                    {
                        // When an entry titled InFlag exists, its DeviceValue is passed to the
                        // event; otherwise 3 is passed. A DeviceValue that is not an integer
                        // throws in int.Parse, so the failure is logged and no event is raised.
                        if (listSetFormula.Where(w => w.Title == "InFlag").Count() > 0)
                        {
                            int InFlag = int.Parse(listSetFormula.Where(wp => wp.Title == "InFlag").FirstOrDefault().DeviceValue);
                            ePCFormulaWriteComplete(InFlag);
                        }
                        else
                        {
                            ePCFormulaWriteComplete(3);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }

        /// <summary>
        /// PLC接收PC配方Fatek无线模块写入TimeOut事件
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownFormula_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // The timeout payload must hold exactly three items, in the order formula detail
                // list, arm type and operation. Any other shape is ignored without logging, and no
                // retry happens.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 3)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入失败,超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                    List<FormulaDetailModel> FormulaDetail = (List<FormulaDetailModel>)ActionEventArgs[0];
                    int ArmType = (int)ActionEventArgs[1];
                    int InOper = (int)ActionEventArgs[2];
                    // Retries by writing the whole formula again with the same arguments. This
                    // repeats on each timeout until every entry is acknowledged before the timer
                    // elapses.
                    MFormulaWrite(FormulaDetail, ArmType, InOper);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion

        #region 取桶号计量重量纪录
        #region 系统初始资料处理
        /// <summary>
        /// Looks up device groups by name, and a missing name gives null. If GetBucketWeighing is
        /// missing, the array sizing below throws, so the per-bucket protocol objects stay unset
        /// while the earlier objects exist.
        /// </summary>
        private void InitLoadOPCBucketWeighing()
        {
            try
            {
                //桶计量重量数据组工作Value参数接收
                DataUpLoadGroup = deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault();
                DataUpLoadBucketGroup = deviceService.listGroups.Where(n => n.Name == "GetBucketWeighing").FirstOrDefault();

                //握手OPCServer组工作Value参数接收
                DataUpLoadReceiveGroup = deviceService.listGroups.Where(g => g.Name == "DataUpLoadReceive").FirstOrDefault();


                // The handshake object works on the DataUpLoadReceive group at the same IP, port
                // and station as the rest of the device service. Its four events are wired to the
                // handshake handlers below.
                H_DataUpLoad = new DeviceService.Handshake.PLCRepuestHandshake(this.DataUpLoadReceiveGroup, string.Empty,
                                                                                                                            deviceService.IP, deviceService.Port, deviceService.StationNo);
                H_DataUpLoad.DeviceActionComplete += new DeviceService.Handshake.PLCRepuestHandshake.DeviceActionEventArgs(H_DataUpLoad_DeviceActionComplete);
                H_DataUpLoad.RequestActionComplete += new DeviceService.Handshake.PLCRepuestHandshake.DeviceActionEventArgs(H_DataUpLoad_RequestActionComplete);
                H_DataUpLoad.ReceiveActionStart += new DeviceService.Handshake.PLCRepuestHandshake.DeviceActionEventArgs(H_DataUpLoad_ReceiveActionStart);
                H_DataUpLoad.ReceiveActionComplete += new DeviceService.Handshake.PLCRepuestHandshake.DeviceActionEventArgs(H_DataUpLoad_ReceiveActionComplete);

                // One protocol object serves the single-shot weight read that MGetWeighing sends.
                // Its reply goes to FpDataUpLoad_ReadSeriesDataComplete.
                FpDataUpLoad = new DeviceService.FatekProtocol();
                FpDataUpLoad.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDataUpLoad_ReadSeriesDataComplete);

                // Timer guarding MGetWeighing. The reply handler stops it; when it elapses, the
                // timeout handler reopens the gate and reads again.
                DountdownBucketWeighing = new DeviceServiceEx.Dountdown(5);
                DountdownBucketWeighing.TimeElapsedComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DountdownEventArgs(DountdownBucketWeighing_TimeElapsedComplete);

                // One protocol object per device in the bucket group. MMeasuringBucketWeighingRead
                // picks entry BucketNo-1, so the bucket ClientHandles are expected to run from 1
                // to the device count.
                FpDataUpLoadBucket = new DeviceService.FatekProtocol[DataUpLoadBucketGroup.listDevices.Count];
                for (int i = 0; i < FpDataUpLoadBucket.Length; i++)
                {
                    FpDataUpLoadBucket[i] = new DeviceService.FatekProtocol();
                    FpDataUpLoadBucket[i].ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDataUpLoadBucket_ReadSeriesDataComplete);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion

        #region 取桶计量 数据上传 互斥信号处理函数
        /// <summary>
        /// 数据上传 写入PC_REQUEST（ON）位【互斥条件PLC未写数据上传 &&  WSFL_REQ =ON】时触发
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void H_DataUpLoad_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 数据上传点位同时ON=========================================================");
                arrLog.Add("开始写入PC 数据上传 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);

                // Answers the PLC's request by calling ReceiveONAction on the handshake object.
                // The null check covers an initialisation that failed before the handshake object
                // was created.
                if (this.H_DataUpLoad != null)
                {
                    this.H_DataUpLoad.ReceiveONAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }

        /// <summary>
        /// picek 读取资料请求发送
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void H_DataUpLoad_ReceiveActionStart(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                // Tells subscribers that the PC side of the upload handshake is ON. Nothing is
                // raised when no subscriber is attached.
                if (this.ePCDataUploadHandShakeOnComplete != null)
                {
                    this.ePCDataUploadHandShakeOnComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }

        /// <summary>
        /// 数据上传 写入PC_REQUEST下降沿位【互斥条件PLC未写数据上传 &&  WSFL_REQ ==OFF】时触发
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void H_DataUpLoad_ReceiveActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号写入 False 成功  -----------------------------------------------");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                // Tells subscribers that the PC side of the handshake is back OFF, which ends one
                // upload cycle.
                if (this.ePCDataUploadHandShakeOffComplete != null)
                {
                    this.ePCDataUploadHandShakeOffComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion

        #region 取桶计量及 Config 之生命周期
        /// <summary>
        /// 取桶计量，注册Time Out 申明周期
        /// </summary>
        public void MGetWeighing()
        {
            Task t = null;
            try
            {
                // The gate is false while a read is waiting for its reply or timeout. A call made
                // then only logs and returns, and the read is not queued.
                if (!isBucketWeighingRead)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取桶号计量重量过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                    return;
                }
                t = new Task(() =>
                   {
                       try
                       {
                           arrLog = new ArrayList();
                           arrLog.Add("开始获取计量数据");
                           Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                           //同一时刻只允许一个交易发送 直到返回成功／超时
                           isBucketWeighingRead = false;
                           DountdownBucketWeighing.Start();
                           // Reads REGISTER data from the first device of the GetWeighing group,
                           // using that device's IO_Address and Length. An empty group throws here
                           // and the catch reopens the gate.
                           FpDataUpLoad.ReadSeriesData(deviceService.IP,
                                           deviceService.Port,
                                           deviceService.StationNo,
                                           DeviceService.CommandCode.REGISTER,
                                           DataUpLoadGroup.listDevices.FirstOrDefault().IO_Address,
                                           DataUpLoadGroup.listDevices.FirstOrDefault().Length);
                           // Logged once ReadSeriesData returns. The parsed weight arrives later
                           // in FpDataUpLoad_ReadSeriesDataComplete.
                           arrLog = new ArrayList();
                           arrLog.Add("获取计量数据结束");
                           Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                       }
                       catch (Exception ex)
                       {
                           isBucketWeighingRead = true;
                           Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
                       }
                   });

                t.Start();
            }
            catch (Exception ex)
            {
                // Covers a failure to create or start the task, so the gate does not stay closed.
                isBucketWeighingRead = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion

        #region Fatek连接 写入回复事件
        /// <summary>
        /// picek 读取资料请求收到回复，解析（含Receive 命令位）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDataUpLoad_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取重量成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                //获取数据成功
                DountdownBucketWeighing.Stop();

                //可以继续读取数据
                isBucketWeighingRead = true;

                // Reply keys are matched against the GetBucketWeighing group's addresses, and keys
                // with no matching device are dropped. Each value passes through Convert16To10 and
                // is divided by 10^DecimalDigit. For example, a converted value of 1234 with
                // DecimalDigit 2 gives 12.34.
                Dictionary<int, double> dicDoubleValue = new Dictionary<int, double>();
                //数据转换
                foreach (string sKey in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device device in DataUpLoadBucketGroup.listDevices)
                    {
                        if (sKey == device.IO_Address)
                        {
                            // The first device seen for a ClientHandle wins, and later matches for
                            // the same handle are skipped. The break stops the scan at the first
                            // address match.
                            if (!dicDoubleValue.ContainsKey(device.ClientHandle))
                            {
                                dicDoubleValue.Add(device.ClientHandle, double.Parse(Function.GetIns().Convert16To10(pointValue[sKey]).ToString()) / Math.Pow(10, device.DecimalDigit));
                            }
                            break;
                        }
                    }
                }

                // Raised even when no key matched, in which case subscribers receive an empty
                // dictionary.
                if (ePCDataUploadComplete != null)
                {
                    ePCDataUploadComplete(SystemEnum.DicDoubleFlagEnum.DataUpload, dicDoubleValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }

        /// <summary>
        /// PLC 数据上传交付OFF
        /// </summary>
        public void MGetPLCRepuestHandshakeDataUploadRequestOFF()
        {
            try
            {
                if (this.H_DataUpLoad != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("开始获取PLC 数据上传 Requst OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                    // Asks the handshake object for the PLC request OFF state. Its
                    // RequestActionComplete handler then writes the PC side OFF.
                    H_DataUpLoad.GetRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }

        /// <summary>
        /// PLC 数据上传交付OFF成功
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void H_DataUpLoad_RequestActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 数据上传 Requst OFF Complete,开始写入PC 数据上传交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);

                // Second half of shutting down the handshake. It runs only after the request-OFF
                // step has completed.
                H_DataUpLoad.ReceiveOFFAction();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }

        /// <summary>
        /// DountdownDataUpLoad Time out 事件
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownBucketWeighing_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Reopens the gate before calling MGetWeighing again, because that method returns
                // at once while the gate is closed. A PLC that never answers therefore gets a new
                // read on every timer period.
                isBucketWeighingRead = true;
                arrLog = new ArrayList();
                arrLog.Add("获取重量失败,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                MGetWeighing();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion
        #endregion

        #region 下一次计量旗标
        #region 系统初始资料处理
        private void InitLoadOPCNextMeasuringFlag()
        {
            try
            {
                // Write channel for the next-measuring flag. Its completion handler stops the
                // timer and reopens isNextMeasuringFlag.
                FpNextMeasurementFlag = new DeviceService.FatekProtocol();
                FpNextMeasurementFlag.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpNextMeasurementFlag_WriteSeriesDataComplete);
                // Timer guarding the flag write. The flag value passed to Start comes back to the
                // timeout handler so it can retry the same flag.
                DountdownNextMeasuringFlag = new DeviceServiceEx.Dountdown(10);
                DountdownNextMeasuringFlag.TimeElapsedComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DountdownEventArgs(DountdownNextMeasuringFlag_TimeElapsedComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }

        #endregion
        #region 取桶计量及 Config 之生命周期
        /// <summary>
        /// 写入下一次计量状态
        /// </summary>
        public void MNextMeasuringFlagWrite(SystemEnum.NextMeasuringEnum MeasuringFlag)
        {
            try
            {
                // While the gate is false, a previous flag write is waiting for its reply or
                // timeout. The new flag is dropped with only a log line.
                if (!isNextMeasuringFlag)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入下一次计量旗标过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.NextMeasurementFlag));
                    return;
                }
                RunWorkerCompletedEventHandler CallDeviceAction = null;
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += ((sender, e) =>
                    {
                        try
                        {
                            //同一时刻只允许一个交易发送 直到返回成功／超时
                            isNextMeasuringFlag = false;
                            // The gate is cleared and the timer armed before the write, as in
                            // MGetWeighing. Passing the flag as an int makes it the single item
                            // that DountdownNextMeasuringFlag_TimeElapsedComplete parses back.
                            DountdownNextMeasuringFlag.Start((int)MeasuringFlag);
                            // Writes the enum's integer value to the first device of gMeasurement.
                            // gMeasurement is assigned in InitLoadOPCMeasuringFlag, so that method
                            // must have run before this write.
                            FpNextMeasurementFlag.WriteSeriesData(deviceService.IP,
                                            deviceService.Port,
                                            deviceService.StationNo,
                                            gMeasurement.listDevices.FirstOrDefault().IO_Address,
                                            (int)MeasuringFlag, gMeasurement.listDevices.FirstOrDefault().Length);
                        }
                        catch (Exception ex)
                        {
                            //note:TimeOut统一了结束动作
                            isNextMeasuringFlag = true;
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
                        }
                    });
                    bw.RunWorkerCompleted += CallDeviceAction;
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                isNextMeasuringFlag = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion

        #region Fatek连接 写入回复事件
        /// <summary>
        /// 下一次计量开始信号 收到回复，解析（含Receive 命令位）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpNextMeasurementFlag_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                //note:TimeOut统一了结束动作
                DountdownNextMeasuringFlag.Stop();
                // Reopening the gate lets the next MNextMeasuringFlagWrite call go through.
                // Subscribers are told only after that, so they can issue a new write straight
                // away.
                isNextMeasuringFlag = true;
                arrLog = new ArrayList();
                arrLog.Add("下一次计量旗标写入成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.NextMeasurementFlag));
                if (this.eWriteNextFlagCompete != null)
                {
                    eWriteNextFlagCompete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }

        /// <summary>
        /// DountdownDataUpLoad Time out 事件
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownNextMeasuringFlag_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // The single argument is the flag value that MNextMeasuringFlagWrite passed to
                // Start. Payloads of any other length are ignored and the write is not retried.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 1)
                {
                    int MeasuringFlag = int.Parse(ActionEventArgs[0].ToString());
                    // The gate must be reopened before the retry, or MNextMeasuringFlagWrite would
                    // log "in progress" and return.
                    isNextMeasuringFlag = true;
                    arrLog = new ArrayList();
                    arrLog.Add("下一次计量旗标写入失败,超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.NextMeasurementFlag));
                    MNextMeasuringFlagWrite((SystemEnum.NextMeasuringEnum)MeasuringFlag);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion
        #endregion

        #region  计量 数据实时旗标
        #region 系统初始资料处理
        private void InitLoadOPCMeasuringFlag()
        {
            try
            {
                FpRealTimeMeasurement = new DeviceService.FatekProtocol();
                FpRealTimeMeasurement.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpRealTimeMeasurement_ReadSeriesDataComplete);
                // gMeasurement is shared. This read path uses it to map reply addresses, and the
                // next-measuring write uses its first device as the write target.
                gMeasurement = deviceService.listGroups.Where(n => n.Name == "Measurement").FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion

        #region Fatek连接 写入回复事件
        /// <summary>
        /// 实时资料读取 收到回复，解析（含Receive 命令位）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpRealTimeMeasurement_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Both timers are reset on every reply before parsing, so they are rearmed even
                // when conversion later throws.
                DountdownRealTimeReadValue.Start();
                DountdownRealTimeReadValueTimeOut.Stop();
                Dictionary<int, bool> dicBoolValue = new Dictionary<int, bool>();
                //数据转换
                foreach (string sKey in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device device in gMeasurement.listDevices)
                    {
                        if (device.IO_Address == sKey)
                        {
                            if (!dicBoolValue.ContainsKey(device.ClientHandle))
                            {
                                // Only the exact string "1" becomes true, and anything else ("0",
                                // "01", empty) becomes false. The break runs only when a handle is
                                // added; if the handle is already present, the scan continues over
                                // the remaining devices.
                                dicBoolValue.Add(device.ClientHandle, pointValue[sKey] == "1" ? true : false);
                                break;
                            }
                        }
                    }
                }

                // The event carries one bool per ClientHandle found in this reply. Devices missing
                // from the reply are simply absent from the dictionary.
                if (eMeasuringSignalsRealTime != null)
                {
                    eMeasuringSignalsRealTime(SystemEnum.RealTimeFlagEnum.MeasuringSignals, dicBoolValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion
        #endregion

        #region 取桶的计量重量纪录
        #region 系统初始资料处理
        /// <summary>
        /// Left empty; the per-bucket protocol objects for this read are created in
        /// InitLoadOPCBucketWeighing.
        /// </summary>
        private void InitLoadOPCMeasuringBucketWeighing()
        {
        }
        #endregion

        #region 取桶计量及 Config 之生命周期
        /// <summary>
        /// 指定桶的称量纪录读取
        /// </summary>
        /// <param name="BucketNo"></param>
        public void MMeasuringBucketWeighingRead(int BucketNo)
        {
            try
            {
                Task t = null;
                // Unlike MGetWeighing, this read has no gate and no timer, so calls can overlap. A
                // reply that never arrives is not retried here.
                t = new Task(() =>
                   {
                       try
                       {
                           arrLog = new ArrayList();
                           arrLog.Add("开始获取计量通的最新称量重量");
                           Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                           // BucketNo selects both the protocol object (index BucketNo-1) and the
                           // device whose ClientHandle equals BucketNo. For example, BucketNo 2
                           // uses FpDataUpLoadBucket[1]. An out-of-range number or missing device
                           // throws and is only logged.
                           FpDataUpLoadBucket[BucketNo - 1].ReadSeriesData(deviceService.IP,
                                           deviceService.Port,
                                           deviceService.StationNo,
                                           DeviceService.CommandCode.REGISTER,
                                           DataUpLoadBucketGroup.listDevices.Where(ws => ws.ClientHandle == BucketNo).FirstOrDefault().IO_Address,
                                           DataUpLoadBucketGroup.listDevices.Where(ws => ws.ClientHandle == BucketNo).FirstOrDefault().Length);

                           // Logged when the send returns; the weight itself is handled in
                           // FpDataUpLoadBucket_ReadSeriesDataComplete.
                           arrLog = new ArrayList();
                           arrLog.Add("读取指定通桶号称量重量成功");
                           Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                       }
                       catch (Exception ex)
                       {
                           Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
                       }
                   });
                t.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion

        #region PLC库连接 读取重量回复事件
        /// <summary>
        /// PLC OPCServer 读取状态信号回复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDataUpLoadBucket_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Uses the same scaling as the upload read, value ÷ 10^DecimalDigit, per matched
                // ClientHandle. totalWeight holds only the last converted value and is used for
                // the per-bucket log line.
                Dictionary<int, double> dicDoubleValue = new Dictionary<int, double>();
                double totalWeight = 0;
                //数据转换
                foreach (string sKey in pointValue.Keys)
                {
                    foreach (DeviceService.Device.Device device in DataUpLoadBucketGroup.listDevices)
                    {
                        if (sKey == device.IO_Address)
                        {
                            if (!dicDoubleValue.ContainsKey(device.ClientHandle))
                            {
                                //20161103 BUG:桶只记录了计量值无小数点处理 
                                totalWeight = double.Parse(Function.GetIns().Convert16To10(pointValue[sKey]).ToString()) / Math.Pow(10, device.DecimalDigit);
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("获取{0}桶的称量纪录成功,重量{1}", device.ClientHandle, totalWeight)); Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                                dicDoubleValue.Add(device.ClientHandle, totalWeight);
                            }
                            break;
                        }
                    }
                }

                arrLog = new ArrayList();
                arrLog.Add("触发获取桶的称量纪录成功事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Error, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.FlagOfMeasurement));
                // Raised with every bucket weight parsed from this reply; an empty dictionary is
                // possible when no key matched.
                if (eTankMeasuringComplete != null)
                {
                    eTankMeasuringComplete(SystemEnum.DicDoubleFlagEnum.TankMeasuring, dicDoubleValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion

        #region OPC 读取回复事件
        /// <summary>
        /// OPC Server回复读取单桶的重量
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle">桶号：current bucket no</param>
        private void CustomTemplate_AsyncReadComplete(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // requestHandle carries the bucket number. A value that does not parse leaves
                // BucketNo at 0, and the retry below then uses that.
                int BucketNo = 0;
                int.TryParse(requestHandle.ToString(), out BucketNo);
                // Success needs at least one item and no item with ResultID false or Quality "bad"
                // (case-insensitive). Any other result leads to a new read of the same bucket.
                if (ItemValues != null && ItemValues.Count() > 0 &&
                        ItemValues.Where(v => v.ResultID == false
                         || v.Quality.ToLower() == "bad").Count() <= 0)
                {
                    arrLog = new ArrayList();
                    // The log shows grams as DecimalValue ÷ 10^DecimalDigit × 1000. For example,
                    // 1234 with DecimalDigit 3 gives 1.234, logged as 1234 g.
                    arrLog.Add(string.Format("计量桶{0}重量获取成功,更新队列中相对应的桶的计量重量{1}g", ItemValues.FirstOrDefault().ClientHandle, (double.Parse((ItemValues.FirstOrDefault().DecimalValue / Math.Pow(10.0, ItemValues.FirstOrDefault().DecimalDigit)).ToString()) * 1000)));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                    Dictionary<int, double> dic = new Dictionary<int, double>();
                    // Only the first item is passed on, keyed by its ClientHandle and scaled
                    // without the ×1000.
                    dic.Add(ItemValues.FirstOrDefault().ClientHandle, double.Parse((ItemValues.FirstOrDefault().DecimalValue / Math.Pow(10.0, ItemValues.FirstOrDefault().DecimalDigit)).ToString()));
                    if (eTankMeasuringComplete != null)
                    {
                        eTankMeasuringComplete(SystemEnum.DicDoubleFlagEnum.TankMeasuring, dic);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取计量通重量失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
                    //递归调用
                    MMeasuringBucketWeighingRead(BucketNo);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion
        #endregion

        #region 取桶的投料后补粉重量纪录
        #region 系统初始资料处理
        private void InitLoadOPCInchWeighing()
        {
            try
            {
                // A missing GetInchPEWeighing group throws on the next line and leaves
                // FpDataInchData unset, which makes MInchWeighingRead fail later.
                DataInchPEGroup = deviceService.listGroups.Where(n => n.Name == "GetInchPEWeighing").FirstOrDefault();
                // The array size uses integer division by 3. For example, 7 devices give 2
                // protocol objects, so BucketNo must stay at or below that count.
                FpDataInchData = new DeviceService.FatekProtocol[DataInchPEGroup.listDevices.Count / 3];

                //数据上传模块为DeviceService必须采用PLC专用模块重新定义
                for (int i = 0; i < FpDataInchData.Length; i++)
                {
                    // Each object has both a mixed-read and a series-read completion handler
                    // attached. MInchWeighingRead uses ReadMixedData.
                    FpDataInchData[i] = new DeviceService.FatekProtocol();
                    FpDataInchData[i].ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(Scale_ReadMixedDataComplete);
                    FpDataInchData[i].ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(Scale_ReadSeriesDataComplete);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }
        #endregion

        #region 取桶计量及 Config 之生命周期
        public void MInchWeighingRead(int BucketNo)
        {
            try
            {
                Task t = null;
                t = new Task(() =>
                {
                    try
                    {
                        // Cleared when a read starts; this method never sets it back.
                        IsBucketWeighingInch = false;
                        //部分失效信号注入 AND HitStatus == true 多线程临界瓶颈
                        //如果屏蔽信号缓冲时间
                        if (dicDicHitInchWeighingSignals((SystemEnum.BucketNoEnum)BucketNo, InchCancelSignalsFlagCount))
                        {
                            MIntegratedMeasuringFlagWrite(SystemEnum.BucketNoEnum.Bucket2);
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("Wrok By Sam 20160916 Weighing 计量通 Measuing注入无线{0}", "信号成功"));
                            Log.GetIns().WriteStatiscLog(arrLog, Log.LogType.Error, LogTypeName);
                        }
                        //T3,S4 称量值获取,[MIntegratedMeasuringFlagWrite] 注入信号会导致数据变化。
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("称量桶{0}秤3秒后获取称量记录值........", (SystemEnum.BucketNoEnum)BucketNo));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.FlagOfMeasurement));
                        //T3,S4 KepServer读取BUG,[MIntegratedMeasuringFlagWrite] 注入信号会导致数据变化。
                        int WeighingDelayTime = int.Parse(Configs.InchPeWeighingDelayTime);
                        if (WeighingDelayTime > 0)
                            System.Threading.Thread.Sleep(WeighingDelayTime);
                        // DataInchPE is cleared before the request is sent.
                        DataInchPE = 0;

                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("称量桶{0}秤获取称量记录值  Init 0........", (SystemEnum.BucketNoEnum)BucketNo));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.FlagOfMeasurement));

                        // Sends a mixed read for the device whose ClientHandle equals BucketNo,
                        // using its address, its data type as an int and its length, through
                        // FpDataInchData[BucketNo-1]. For example, BucketNo 1 uses element 0.
                        FpDataInchData[BucketNo - 1].ReadMixedData(deviceService.IP,
                                                                            deviceService.Port,
                                                                            deviceService.StationNo,
                                                                            DataInchPEGroup.listDevices.Where(ws => ws.ClientHandle == BucketNo).FirstOrDefault().IO_Address,
                                                                            (int)DataInchPEGroup.listDevices.Where(ws => ws.ClientHandle == BucketNo).FirstOrDefault().DeviceDataType,
                                                                            DataInchPEGroup.listDevices.Where(ws => ws.ClientHandle == BucketNo).FirstOrDefault().Length);
                        arrLog = new ArrayList();
                        arrLog.Add("获取称量记录值成功END........");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.FlagOfMeasurement));
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
                    }
                });
                t.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysLog);
            }
        }

        #endregion
        #endregion
    }
}
