/*
 * Part of Scale that drives the manual PLC operations. It resets the barcode and bucket scan
 * points after timers run out, writes manual signal bits, writes manual flow and calibration
 * words, and runs the empty-bucket check-scale handshake. Every write method follows one pattern:
 * a busy flag is checked, a Task clears it and sends the request, and the protocol object's
 * completion event or any exception sets it again. Results reach the UI through
 * eManualSignalComplete, ePCCalibrationRunComplete and ePCCheckScaleHandShakeOnComplete. The Init
 * methods create the protocol objects and attach the handlers, so each must run before its
 * matching write or read method.
 */
using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.PropertyUI;
using Common;
using DeviceService;
using DeviceService.Device;
using DeviceService.Handshake;
using DeviceService.NetWork.ReceiveEvent;
using DeviceServiceEx;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using std = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    partial class Scale
    {
        #region 条码写入
        /// <summary>
        /// Called when the bucket number write to the PLC has finished. It reopens scanning,
        /// cancels the scan timeout and starts the countdown that later clears BucketNo.
        /// </summary>
        private void FpBarcodeCodeBucketNo_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Clearing the timeout first keeps ScanTimeOutTimer_Elapsed from firing for a scan
                // that has already completed.
                isBarcodeCodeScanning = true; ScanTimeOutTimer.Close();
                ScanTimeOutTimer.Stop();
                // arrLog is replaced before each message, so an earlier line is never written out
                // again with the new one.
                arrLog = new ArrayList();
                // 写入成功
                arrLog.Add("桶号写入成功");
                // The log name is the Barcode description followed by LogTypeName, so every
                // barcode step of this scale goes to the same log.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.Barcode) + LogTypeName);

                // The bucket number is left set only until BucketNOTimer elapses. Then
                // BucketNOTimer_Elapsed writes BucketNo back to 0.
                BucketNOTimerCountdown();
            }
            catch (Exception ex)
            {
                // Scanning is reopened even when logging fails, so one failed completion cannot
                // leave the scanner blocked.
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }



        /// <summary>
        /// 扫描旗标倒计时
        /// </summary>
        private void ScanBarcodeOKCountdown()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("扫描旗标倒计时开始 Scan");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.Barcode) + LogTypeName);
                // Stopping before Start makes a repeated call restart the full interval instead of
                // keeping the earlier deadline.
                ScanBarcodeOKTimer.Close();
                ScanBarcodeOKTimer.Stop();
                ScanBarcodeOKTimer.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }
        /// <summary>
        /// 扫描旗标倒计时
        /// </summary>
        private void ScanBarcodeOKTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {

                // Stopping at the first elapse makes the countdown fire once per start, so
                // BarcodeScanningOK is reset a single time and not repeatedly.
                ScanBarcodeOKTimer.Close();
                ScanBarcodeOKTimer.Stop();
                arrLog = new ArrayList();
                arrLog.Add("扫描旗标倒计时结束 Scan 复位==================================");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.Barcode) + LogTypeName);

                // Only the single point BarcodeScanningOK is reset. Other scan points keep their
                // values.
                Dictionary<string, int> pointValue = new Dictionary<string, int>();
                pointValue.Add("BarcodeScanningOK", 0);
                BarcodeCodeScanningWrite(pointValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }
        /// <summary>
        /// 扫描头 超时时间
        /// </summary>
        private void ScanTimeOutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Fallback that reopens scanning when no bucket-number completion arrives in time. It
            // changes no PLC point.
            isBarcodeCodeScanning = true;
            arrLog = new ArrayList();
            arrLog.Add("ScanTimeOutTimer 计时时间到 isBarcodeCodeScanning = true");
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.Barcode) + LogTypeName);
        }
        /// <summary>
        /// 扫描桶号倒计时
        /// </summary>
        private void BucketNOTimerCountdown()
        {
            try
            {
 
                arrLog = new ArrayList();
                arrLog.Add("扫描桶号倒计时开始 Bucket");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.Barcode) + LogTypeName);
                // Same restart pattern as ScanBarcodeOKCountdown: calling it again pushes the
                // BucketNo reset out by a full interval.
                BucketNOTimer.Close();
                BucketNOTimer.Stop();
                BucketNOTimer.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }
        /// <summary>
        /// 扫描桶号倒计时
        /// </summary>
        private void BucketNOTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stopped at the first elapse, so BucketNo is written back to 0 once per
                // countdown.
                BucketNOTimer.Close();
                BucketNOTimer.Stop();
                arrLog = new ArrayList();
                arrLog.Add("扫描桶号倒计时结束 Bucket 复位==================================");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.Barcode) + LogTypeName);

                Dictionary<string, int> pointValue = new Dictionary<string, int>();
                // Only BucketNo is reset here, because BarcodeScanningOK has its own timer.
                pointValue.Add("BucketNo", 0);
                BarcodeCodeScanningWrite(pointValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }
        #endregion 条码写入

        #region 手动信号
        /// <summary>
        /// 加载手动信号类
        /// </summary>
        private void InitLoadManualMeasuringSignal() //字段表中加载设备组
        {
            try
            {
                // FirstOrDefault gives null when the group is missing. The later writes and
                // completion handlers then fail inside their try blocks.
                this.ManualMeasuringSignalGroup = deviceService.listGroups.Where(n => n.Name == "ManualMeasuringSignal").FirstOrDefault(); //手动称量部分
                // Two protocol objects keep the True and False writes apart. Each completion
                // handler then knows which value it confirms without reading the reply.
                FpManualMeasuringSignalOn = new FatekProtocol();
                FpManualMeasuringSignalOn.WriteSeriesDataComplete += new PLCRespondHandler(FpManualMeasuringSignalOn_WriteSeriesDataComplete);
                FpManualMeasuringSignalOff = new FatekProtocol();
                FpManualMeasuringSignalOff.WriteSeriesDataComplete += new PLCRespondHandler(FpManualMeasuringSignalOff_WriteSeriesDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }

        /// <summary>
        /// 手动信号写出
        /// </summary>
        public void MManualMeasuringSignalWrite(bool value, std.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                // isManualMeasuringSignal is true when idle. It is cleared in the task and set
                // again by either completion handler or by an exception.
                if (!isManualMeasuringSignal)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获写入手动信号过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));
                    return;
                }
                // The send runs on a Task so the caller returns at once. The outcome arrives later
                // through one of the two completion handlers.
                Task BucketInWriteByScale = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始写入PC 手动信号");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));
                        // The flag stays false until a completion event or an exception arrives. A
                        // call made in between is only logged.
                        isManualMeasuringSignal = false;

                        // ManualMeasuringSignal is cast to its number and matched against
                        // ClientHandle, so MachineUpAndDown selects every device in the group with
                        // handle 3. When nothing matches, both arrays are empty.
                        if (value)  //PC写入True
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 写入手动信号 True 开始");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));

                            // One "1" is sent per matching address, so the value array always has
                            // the same length as the address array. For example, three matching
                            // devices give {"1","1","1"}.
                            FpManualMeasuringSignalOn.WriteSeriesData(
                                                                        deviceService.IP,
                                                                        deviceService.Port,
                                                                        deviceService.StationNo,
                                                                        ManualMeasuringSignalGroup.listDevices.Where(n => n.ClientHandle == (int)ManualMeasuringSignal).Select(addr => addr.IO_Address).ToArray(),
                                                                        Enumerable.Repeat("1", ManualMeasuringSignalGroup.listDevices.Where(n => n.ClientHandle == (int)ManualMeasuringSignal).Select(addr => addr.IO_Address).ToArray().Count()).ToArray(),
                                                                        CommandCode.WriteMultipleBits);

                        }
                        else  //PC写入False
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 写入手动信号 False 开始");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));

                            // This mirrors the True branch, with "0" repeated once per matching
                            // address.
                            FpManualMeasuringSignalOff.WriteSeriesData(
                                                                        deviceService.IP,
                                                                        deviceService.Port,
                                                                        deviceService.StationNo,
                                                                        ManualMeasuringSignalGroup.listDevices.Where(n => n.ClientHandle == (int)ManualMeasuringSignal).Select(addr => addr.IO_Address).ToArray(),
                                                                        Enumerable.Repeat("0", ManualMeasuringSignalGroup.listDevices.Where(n => n.ClientHandle == (int)ManualMeasuringSignal).Select(addr => addr.IO_Address).ToArray().Count()).ToArray(),
                                                                        CommandCode.WriteMultipleBits);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed send produces no completion event, so the flag is reset here to
                        // allow the next write.
                        isManualMeasuringSignal = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.system); return;
                    }

                });
                BucketInWriteByScale.Start();
            }
            catch (Exception ex)
            {
                // This catch covers failures before the Task body runs, such as creating or
                // starting the task, and it reopens writes as well.
                isManualMeasuringSignal = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }

        /// <summary>
        /// Reports a finished False write to the UI through uj with the ClientHandle of the written
        /// point.
        /// </summary>
        private void FpManualMeasuringSignalOff_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 写入手动信号 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));


                // This stays 0 when no written address is in the group. With several points, the
                // last match wins.
                int iValue = 0;//当前信号点所处clientid值
                // The flag is set before the lookup, so an exception in the loop below still
                // leaves writes open.
                isManualMeasuringSignal = true;
                foreach (string s in pointValue.Keys)
                {
                    // Each replied address is compared with the IO_Address of every device in
                    // ManualMeasuringSignalGroup.
                    foreach (Device d in ManualMeasuringSignalGroup.listDevices)
                    {

                        if (s == d.IO_Address) //地址标签 在设备组里寻找Device 对象  取到clientid
                        {
                            iValue = d.ClientHandle;
                            break;
                        }
                    }
                }
                //恢复按钮状态
                if (eManualSignalComplete != null)
                {
                    // The UI receives false and a one-element array. After MachineUpAndDown is
                    // written, that is (false, {3}).
                    eManualSignalComplete(false, new int[] { iValue });
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }


        /// <summary>
        /// Same as the False handler, except uj receives true.
        /// </summary>
        private void FpManualMeasuringSignalOn_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {

                arrLog = new ArrayList();
                arrLog.Add("PC 写入手动信号 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));



                int iValue = 0;//当前信号点所处clientid值
                isManualMeasuringSignal = true;
                foreach (string s in pointValue.Keys)
                {
                    foreach (Device d in ManualMeasuringSignalGroup.listDevices)
                    {

                        if (s == d.IO_Address) //地址标签 在设备组里寻找Device 对象  取到clientid
                        {
                            iValue = d.ClientHandle;
                            break;
                        }
                    }
                }
                //恢复按钮状态
                if (eManualSignalComplete != null)
                {
                    // For example, confirming StartTheManualMeasurement sends (true, {1}).
                    eManualSignalComplete(true, new int[] { iValue });
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }
        #endregion

        #region 手动数值
        #region 手动流
        /// <summary>
        /// 加载手动流类
        /// </summary>
        private void InitLoadManualMeasuring()
        {
            try
            {
                // Looks up the group named ManualMeasuringFlow. ManualFlowAddress resolves handles
                // in this group, so a missing group makes every flow write fail inside its try
                // block.
                this.ManualMeasuringGroup = deviceService.listGroups.Where(n => n.Name == "ManualMeasuringFlow").FirstOrDefault(); //手动称量部分
                FpManualMeasuring = new FatekProtocol();
                // Completion is reported on the mixed-write event, which matches the
                // WriteMixedData call that MManualMeasuringWrite makes.
                FpManualMeasuring.WriteMixedDataComplete += new PLCRespondHandler(FpManualMeasuring_WriteMixedDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }

        /// <summary>
        /// 手动写出
        /// </summary>
        public void MManualMeasuringWrite(Dictionary<int, int> dicValue, PropertyUI.DProperty.TankNotify tank)
        {
            try
            {
                // isManualMeasuringFlow is a separate busy flag from the signal and calibration
                // flags, so a flow write can be in progress while those run.
                if (!isManualMeasuringFlow)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获写入手动Flow信号过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));
                    return;
                }
                Task BucketInWriteByScale = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始写入PC 手动Flow信号");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));
                        isManualMeasuringFlow = false;
                        // A null result from a failed address build throws on GetLength. The catch
                        // below then resets the flag.
                        string[,] Values = ManualFlowAddress(dicValue, tank);

                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入手动Flow信号 开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));

                        // Column 0 of each row holds the address and column 1 holds the value, so
                        // both arrays keep the same row order.
                        FpManualMeasuring.WriteMixedData(deviceService.IP,
                                                        deviceService.Port,
                                                        deviceService.StationNo,
                                                         CommandCode.WriteSingleWord,
                                                         Enumerable.Range(0, Values.GetLength(0)).Select(n => Values[n, 0]).ToArray(),
                                                         Enumerable.Range(0, Values.GetLength(0)).Select(n => Values[n, 1]).ToArray());
                    }
                    catch (Exception ex)
                    {
                        isManualMeasuringFlow = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
                    }

                });
                BucketInWriteByScale.Start();
            }
            catch (Exception ex)
            {
                isManualMeasuringFlow = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }

        /// <summary>
        /// 取得当前地址值
        /// </summary>
        /// <param name="dicValue"></param>
        /// <returns></returns>
        private string[,] ManualFlowAddress(Dictionary<int, int> dicValue, PropertyUI.DProperty.TankNotify tank)
        {
            try
            {
                string[,] Values; // 添加联机操作 所需要
                // With key 4 present, three entries give five rows: rows 0 to 2 for the entries,
                // row 3 for InchOn and row 4 for InchOff.
                if (dicValue.ContainsKey(4))
                {
                    Values = new string[dicValue.Count + 2, 2];
                }
                else
                {
                    Values = new string[dicValue.Count, 2];
                }
                for (int i = 0; i < Values.GetLength(0); i++)
                {
                    // This test is true for every row below dicValue.Count. The two extra rows
                    // exist only when key 4 is present, and they are filled after the loop.
                    if (dicValue.Count > i)
                    {
                        // Every key must match a ClientHandle in the group. Otherwise Device is
                        // null and the method returns null.
                        Device Device = ManualMeasuringGroup.listDevices.Where(n => n.ClientHandle == Enumerable.ElementAt(dicValue, i).Key).FirstOrDefault();

                        Values[i, 0] = Device.IO_Address;
                        // DataType 0 sends the plain decimal text. Any other type goes through
                        // Convert10To16 with width 4 * Byte, so Byte 1 gives width 4.
                        if (Device.DataType == 0)
                        {
                            // ElementAt walks the dictionary in its enumeration order, so row i
                            // pairs the same entry in both columns. With DataType 0, a value of
                            // 120 goes out as "120".
                            Values[i, 1] = Enumerable.ElementAt(dicValue, i).Value.ToString();
                        }
                        else
                        {
                            Values[i, 1] = Function.GetIns().Convert10To16(Enumerable.ElementAt(dicValue, i).Value, 4 * Device.Byte);
                        }
                    }
                }
                // Key 4 is what brings in the tank's InchOn and InchOff values. They are written
                // to the devices titled InchOn and InchOff in FormulaGroupModel, and a missing
                // title makes this method return null.
                if (dicValue.ContainsKey(4))
                {
                    //配方读取  
                    Device FormulaGroupInchOn = FormulaGroupModel.listDevices.Where(n => n.Title == "InchOn").FirstOrDefault();
                    Device FormulaGroupInchOff = FormulaGroupModel.listDevices.Where(n => n.Title == "InchOff").FirstOrDefault();
                    Values[dicValue.Count, 0] = FormulaGroupInchOn.IO_Address;
                    // The value is scaled by 10^DecimalDigit before conversion. For example,
                    // InchOn 1.5 with DecimalDigit 1 gives 15. If the scaled result has a
                    // fraction, int.Parse throws and the method returns null.
                    Values[dicValue.Count, 1] = Function.GetIns().Convert10To16(int.Parse((((double)tank.InchOn) * Math.Pow(10, FormulaGroupInchOn.DecimalDigit)).ToString()), 4 * FormulaGroupInchOn.Byte);
                    Values[dicValue.Count + 1, 0] = FormulaGroupInchOff.IO_Address;
                    // InchOff is scaled with its own device's DecimalDigit and Byte, so the two
                    // values can differ in precision and hex width.
                    Values[dicValue.Count + 1, 1] = Function.GetIns().Convert10To16(int.Parse((((double)tank.InchOff) * Math.Pow(10, FormulaGroupInchOff.DecimalDigit)).ToString()), 4 * FormulaGroupInchOff.Byte); ;
                }
                return Values;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
                return null;
            }
        }

        /// <summary>
        /// Reopens manual flow writes after the PLC confirms the batch.
        /// </summary>
        private void FpManualMeasuring_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 写入手动Flow信号 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));
                // No UI event is raised here; only the busy flag changes.
                isManualMeasuringFlow = true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }

        #endregion
        #region 较秤

        /// <summary>
        /// 加载较秤
        /// </summary>
        private void InitLoaCalibration()
        {
            try
            {
                // No group is looked up here, because calibration addresses come from
                // ManualMeasuringSignalGroup. InitLoadManualMeasuringSignal therefore has to run
                // first.
                FpManualCalibration = new FatekProtocol();
                FpManualCalibration.WriteMixedDataComplete += new PLCRespondHandler(FpManualCalibration_WriteMixedDataComplete);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }

        }

        /// <summary>
        /// 手动较秤写出
        /// </summary>
        public void MManualCalibrationWrite(Dictionary<int, double> dicValue)
        {
            try
            {
                // In this method, isManualCalibration is set back to true only by the catches
                // below. Otherwise the calibration completion handler does it.
                if (!isManualCalibration)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获写入手动较秤信号过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));
                    return;
                }
                Task BucketInWriteByScale = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始写入PC 手动较秤信号");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));
                        isManualCalibration = false;
                        // A null result from ManualCalibrationAddress makes Values.GetLength
                        // throw, and the catch then reopens calibration writes.
                        string[,] Values = ManualCalibrationAddress(dicValue);

                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入手动较秤信号 开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));

                        // Addresses and values come from columns 0 and 1 in the same row order,
                        // and they go out in one mixed write.
                        FpManualCalibration.WriteMixedData(
                                                            deviceService.IP,
                                                            deviceService.Port,
                                                            deviceService.StationNo,
                                                             CommandCode.WriteSingleWord,
                                                             Enumerable.Range(0, Values.GetLength(0)).Select(n => Values[n, 0]).ToArray(),
                                                             Enumerable.Range(0, Values.GetLength(0)).Select(n => Values[n, 1]).ToArray());
                    }
                    catch (Exception ex)
                    {
                        isManualCalibration = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
                    }

                });
                BucketInWriteByScale.Start();
            }
            catch (Exception ex)
            {
                isManualCalibration = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }

        /// <summary>
        /// 取得当前地址值
        /// </summary>
        /// <param name="dicValue"></param>
        /// <returns></returns>
        private string[,] ManualCalibrationAddress(Dictionary<int, double> dicValue)
        {
            try
            {
                string[,] Values; // 添加联机操作 所需要

                // Rows match the dicValue entries one to one, with no extra rows as in the flow
                // version.
                Values = new string[dicValue.Count, 2];

                for (int i = 0; i < Values.GetLength(0); i++)
                {
                    if (dicValue.Count > i)
                    {
                        // Keys are matched against ManualMeasuringSignalGroup, the same group the
                        // manual signal bits use.
                        Device Device = ManualMeasuringSignalGroup.listDevices.Where(n => n.ClientHandle == Enumerable.ElementAt(dicValue, i).Key).FirstOrDefault();
                        // A key with no device leaves both cells of its row null, and the row
                        // stays in the returned array.
                        if (Device != null)
                        {
                            Values[i, 0] = Device.IO_Address;
                            if (Device.DataType == 0)
                            {
                                // DataType 0 sends the double's own text unscaled, so 2.5 goes out
                                // as 2.5.
                                Values[i, 1] = Enumerable.ElementAt(dicValue, i).Value.ToString();
                            }
                            else
                            {
                                // The value is scaled by 10^DecimalDigit. For example, 2.5 with
                                // DecimalDigit 2 gives 250, which goes through Convert10To16 at
                                // width 4 * Byte. A fractional result such as 2.555 scaled to
                                // 255.5 makes int.Parse throw, and null is returned.
                                Values[i, 1] = Function.GetIns().Convert10To16(int.Parse((Enumerable.ElementAt(dicValue, i).Value * Math.Pow(10, Device.DecimalDigit)).ToString()), 4 * Device.Byte);
                            }
                        }

                    }
                }
                return Values;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
                return null;
            }
        }
        /// <summary>
        /// Reopens calibration writes and notifies the UI through ud with (0, 0).
        /// </summary>
        private void FpManualCalibration_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 写入手动较秤信号 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, TypeHelper.GetIns().GetDescription(std.LogTypeEnum.ManualMeasuring));
                isManualCalibration = true;
                if (ePCCalibrationRunComplete != null)
                {
                    // Both arguments are always 0, so nothing from the reply is passed on.
                    ePCCalibrationRunComplete(0, 0);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }

        #endregion
        #endregion

        #region 称位校准
        /// <summary>
        /// 加载称重校准
        /// </summary>
        private void InitLoadCheckScale()
        {
            try
            {
                // The request and receive handshake runs over the CheckScaleReceive group. A
                // missing group gives null here, and that null is passed to the handshake object
                // unchanged.
                CheckScaleReceiveGroup = deviceService.listGroups.Where(g => g.Name == "CheckScaleReceive").FirstOrDefault(); //称重校准

                // The handshake events form one sequence: DeviceActionComplete, then
                // ReceiveActionStart, then the 2-step countdown.
                H_CheckScale = new PLCRepuestHandshake(CheckScaleReceiveGroup, "", deviceService.IP, deviceService.Port, deviceService.StationNo);
                H_CheckScale.DeviceActionComplete += new DeviceService.Handshake.PLCRepuestHandshake.DeviceActionEventArgs(H_CheckScale_DeviceActionComplete);
                H_CheckScale.RequestActionComplete += new DeviceService.Handshake.PLCRepuestHandshake.DeviceActionEventArgs(H_CheckScale_RequestActionComplete);
                H_CheckScale.ReceiveActionStart += new DeviceService.Handshake.PLCRepuestHandshake.DeviceActionEventArgs(H_CheckScale_ReceiveActionStart);
                H_CheckScale.ReceiveActionComplete += new DeviceService.Handshake.PLCRepuestHandshake.DeviceActionEventArgs(H_CheckScale_ReceiveActionComplete);

                //读取称重校准工位号信息(8位)
                CheckScaleWeightGroup = deviceService.listGroups.Where(g => g.Name == "CheckScaleWeight").FirstOrDefault(); //称重校准
                FpCheckScaleWeight = new FatekProtocol();
                // Replies to the station number read arrive on this read-complete event.
                FpCheckScaleWeight.ReadMixedDataComplete += new PLCRespondHandler(FpCheckScaleWeight_ReadMixedDataComplete);

                //读取空桶校准点结果 计时器
                DountdownCheckScale = new Dountdown(2);
                DountdownCheckScale.TimeElapsedComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DountdownEventArgs(DountdownCheckScale_TimeElapsedComplete); 
                //读取校准请求 计时器
                DountdownCheckScaleNo = new Dountdown(90);
                DountdownCheckScaleNo.TimeElapsedComplete += new DeviceServiceEx.NetWork.ReceiveEvent.DountdownEventArgs(DountdownCheckScaleNo_TimeElapsedComplete);

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }

        }

        /// <summary>
        /// 空桶校准点取样
        /// </summary>
        private void H_CheckScale_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 空桶校准点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, LogTypeName);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 空桶校准点交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, LogTypeName);

                // ReceiveONAction answers the PLC by writing the receive side, and the sequence
                // then continues at ReceiveActionStart. The null check covers an Init call that
                // failed before H_CheckScale was built.
                if (H_CheckScale != null)
                {
                    H_CheckScale.ReceiveONAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }
        /// <summary>
        /// 空桶校准点 开始写入De为TRUE
        /// </summary>
        private void H_CheckScale_ReceiveActionStart(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 空桶校准点信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, LogTypeName);
                // A null countdown means InitLoadCheckScale threw before creating it. The else
                // branch then calls MGetPLCRepuestHandshakeCheckScaleRequestOFF instead of
                // starting the wait.
                if (DountdownCheckScale != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("空桶校准点 倒计时 2s");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, LogTypeName);
                    DountdownCheckScale.Start();
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("空桶校准点 异常");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, LogTypeName);
                    MGetPLCRepuestHandshakeCheckScaleRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }
        /// <summary>
        /// 读取空桶校准点 倒计时事件
        /// </summary>
        private void DountdownCheckScale_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("空桶校准点 时间到");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, LogTypeName);
                // The event carries no data, so the subscriber has to read whatever it needs for
                // the empty-bucket point itself.
                if (ePCCheckScaleHandShakeOnComplete != null)
                {
                    ePCCheckScaleHandShakeOnComplete();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }

        /// <summary>
        /// 读取校准桶 工位号
        /// </summary>
        public void MGetCheckScaleNo()
        {
            try
            {
                // In this method, isCheckScaleNo is set back to true only by the two catches.
                if (!isCheckScaleNo)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取称位校准工位号中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, LogTypeName);
                    return;
                }
                Task BucketInWriteByScale = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始获取校准工位号");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, LogTypeName);
                        isCheckScaleNo = false;
                        // The 90 countdown starts before the read is sent, so its expiry can act
                        // on a read that never returns.
                        DountdownCheckScaleNo.Start();
                        // All addresses of CheckScaleWeightGroup go out in one ReadMultipleWord
                        // request. The values come back through
                        // FpCheckScaleWeight_ReadMixedDataComplete.
                        FpCheckScaleWeight.ReadMixedData(
                                                        deviceService.IP,
                                                        deviceService.Port,
                                                        deviceService.StationNo,
                                                        CommandCode.ReadMultipleWord,
                                                        CheckScaleWeightGroup.listDevices.Select(addr => addr.IO_Address).ToArray()
                            );
                        // Logged when the request has been sent, not when the data arrives,
                        // because the data comes through the read complete event.
                        arrLog = new ArrayList();
                        arrLog.Add("校准工位号结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.readme, LogTypeName);
                    }
                    catch (Exception ex)
                    {
                        isCheckScaleNo = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
                    }

                });
                BucketInWriteByScale.Start();
            }
            catch (Exception ex)
            {
                // Reached only when creating or starting the task fails, so the guard is reopened
                // for the next call.
                isCheckScaleNo = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.system);
            }
        }
        #endregion
    }
}
