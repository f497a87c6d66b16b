using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.CustomScale.component;
using ElmeRen.MicroScale.Business.PropertyUI;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using Common;
using DeviceService;
using DeviceService.Device;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    /// <summary>
    /// 客戶磅
    /// </summary>
    internal partial class Scale
    {

#if CUSTOMER_SCALE_REPEAT // not built: the same ten delegate types stand in Scale.cs/Scale.Settings.cs (one set is built)
        /// <summary>
        /// Signature of a parameterless device-action callback; nothing shown here raises it.
        /// </summary>
        public delegate void DeviceActionEventArgs();
        public delegate void DicDoubleEventArgs(SystemEnum.DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue);

        public delegate void DicBucketDoubleEventArgs(int bucket, Dictionary<int, double> dicValue);
        public delegate void GetDoubleValueEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue);
        public delegate void GetBoolenValueEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue);
        public delegate void CheckScaleEventArgs(int ScaleNo, double Weight);

        public delegate void SaveParameterActionEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType);

        /// <summary>
        /// 實時數據
        /// </summary>
        public delegate void RealTimeValueEventArgs(SystemEnum.RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue);

        public delegate void DeviceActionParamEventArgs(int Flag);

        public delegate void ManualSignalEventArgs(bool WB, int[] ClientHandle);
#endif

        /// <summary>
        /// 清除 PCAlarm 旗標 FF_S18
        /// </summary>
        public void ClearPCAlarmFlag(bool value)
        {
            // The failure flag is cleared before the write and set again in the catch, so it stays
            // true only when this write threw.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始写入报警值{0}", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);

                isPCAlarm = false;

                // Looked up by title on each call; if no device is titled "PCAlarm", the
                // IO_Address access below throws and the catch sets isPCAlarm.
                PCAlarmDevice = InteractionGroup.listDevices.Where(d => d.Title == "PCAlarm").FirstOrDefault();

                ((FatekProtocolYH)FpPCAlarm).WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P01, PCAlarmDevice.IO_Address, value ? new string[] { "1", "1" } : new string[] { "0", "0" });
                // Two consecutive points starting at the PCAlarm address are both written with the
                // same value, "1","1" or "0","0".
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 写入报警值{0}结束", value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);
            }
            catch (Exception ex)
            {
                isPCAlarm = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        /// <summary>
        /// 清除条码扫描旗标
        /// </summary>
        public void ClearBarcodeCodeScanningFlag(Dictionary<string, int> dicValue)
        {
            try
            {
                // Both devices are looked up by title; if either title is missing, a null
                // dereference below is caught and sets isBarcodeCodeScanning.
                var barcode = BarcodeCodeScanningGroup.listDevices.Where(n => n.Title == "BarcodeScanningOK").FirstOrDefault();
                var bucketNo = BarcodeCodeScanningGroup.listDevices.Where(n => n.Title == "BucketNo").FirstOrDefault();
                var log = "";
                // Two or more keys means the scan-OK flag and the bucket number go out together in
                // one mixed write.
                if (dicValue.Count > 1)
                {
                    log = "Scan Bucket";
                    // Rows are address then value; when either key is absent, the rows stay null
                    // and are still sent.
                    var add = new string[2, 2];
                    if (dicValue.ContainsKey("BarcodeScanningOK") && dicValue.ContainsKey("BucketNo"))
                    {
                        add[0, 0] = barcode.IO_Address;
                        add[0, 1] = dicValue["BarcodeScanningOK"].ToString();
                        add[1, 0] = bucketNo.IO_Address;
                        // The bucket number is sent as hexadecimal padded to 4 digits, for example
                        // 26 becomes "001A".
                        add[1, 1] = Function.GetIns().Convert10To16(int.Parse(dicValue["BucketNo"].ToString()), 4);
                    }
                    ((FatekProtocolYH)FpBarcodeCodeScanning).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P03, add);
                }
                else
                {
                    if (dicValue.ContainsKey("BucketNo"))
                    {
                        // A positive bucket is written as given; zero or below resets the bucket
                        // register to "0000" through a separate protocol instance.
                        if (dicValue["BucketNo"] > 0)
                        {
                            log = "Bucket：" + dicValue["BucketNo"];
                            ((FatekProtocolYH)FpBarcodeCodeBucketNo).WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P07, bucketNo.IO_Address, new string[] { Function.GetIns().Convert10To16(int.Parse(dicValue["BucketNo"].ToString()), 4) });
                        }
                        else
                        {
                            log = "Bucket 0";
                            ((FatekProtocolYH)FpScanResetBucket).WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P07, bucketNo.IO_Address, new string[] { Function.GetIns().Convert10To16(0, 4) });
                        }
                    }
                    else if (dicValue.ContainsKey("BarcodeScanningOK"))
                    {
                        // Only the scan-OK flag is present, so it is cleared to "0"; an empty
                        // dictionary writes nothing but still restarts the timer.
                        log = "Scan";
                        ((FatekProtocolYH)FpScanResetFlag).WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P01, barcode.IO_Address, new string[] { "0" });
                    }
                }

                //清除超時計時器
                ScanTimeOutTimer.Close();
                // The timeout timer is restarted after any write that did not throw, so the scan
                // timeout counts from this call.
                ScanTimeOutTimer.Stop();
                ScanTimeOutTimer.Start();

                arrLog = new ArrayList();
                arrLog.Add(string.Format("写入扫描旗标{0}", log));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);

                // Reached only after the write and the timer restart succeed; the catch sets it
                // back to true.
                isBarcodeCodeScanning = false;
                arrLog = new ArrayList();
                arrLog.Add(string.Format("写入扫描旗标{0}结束", log));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode) + LogTypeName);
            }
            catch (Exception ex)
            {
                isBarcodeCodeScanning = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        /// <summary>
        /// 控制磅槽进料门
        /// </summary>
        public void ManualFeedSignal(bool value, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始写入手动{0}信号{1}", ManualMeasuringSignal.ToString(), value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));

                // Failure flag for manual signals; it stays true only when the write below throws.
                isManualMeasuringSignal = false;

                //控制进料信号
                ManualMeasuringSignalDevice = ManualMeasuringSignalGroup.listDevices.Where(d => d.ClientHandle == (int)ManualMeasuringSignal).FirstOrDefault();

                // The device is matched by ClientHandle equal to the enum's integer value; on/off
                // go through separate protocol instances.
                if (value)
                {
                    ((FatekProtocolYH)FpManualMeasuringSignalOn).WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P01, ManualMeasuringSignalDevice.IO_Address, new string[] { "1" });
                }
                else
                {
                    ((FatekProtocolYH)FpManualMeasuringSignalOff).WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P01, ManualMeasuringSignalDevice.IO_Address, new string[] { "0" });
                }

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 写入手动{0}信号{1}结束", ManualMeasuringSignal.ToString(), value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));

            }
            catch (Exception ex)
            {
                isManualMeasuringSignal = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 開啟手動輸入flow測量
        /// </summary>
        public void ManualMeasuringData(Dictionary<int, int> dicValue, TankNotify tank)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始写入手动Flow信号{0}", ""));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));

                // Failure flag for the manual flow write; the catch sets it back to true.
                isManualMeasuringFlow = false;

                // Scale.Manual's ManualFlowAddress gives a row per entry, or null after a caught failure;
                // it is written regardless.
                var flowAd = ManualFlowAddress(dicValue, tank);

                ((FatekProtocolYH)FpManualMeasuring).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P03, flowAd);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 写入手动Flow信号{0}结束", ""));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));
            }
            catch (Exception ex)
            {
                isManualMeasuringFlow = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

#if CUSTOMER_SCALE_REPEAT // a ManualFlowAddress of its own (one row: the point of handle 600 + key 4, value key 5); not built, Scale.Manual's (a row per entry) is
        /// <summary>
        /// 組合flow信號旗標(4組)
        /// 磅編號1~16,flag schidule
        /// </summary>
        private string[,] ManualFlowAddress(Dictionary<int, int> dicValue, TankNotify tank)
        {
            string[,] add = new string[1, 2];
            try
            {
                // Key 4 holds the scale number and key 5 the flag value; a missing key throws and
                // is only logged, leaving add unfilled.
                var scaleNo = dicValue[4];//磅编号
                // Current-flag handles are 600 + scale number, for example scale 3 gives 603;
                // schedule handles are 700 + n.
                var currentFlag = InteractionGroup.listDevices.Where(c => c.ClientHandle == 600 + scaleNo).FirstOrDefault();
                var scheduleFlag = InteractionGroup.listDevices.Where(c => c.ClientHandle == 700 + scaleNo).FirstOrDefault();
                add[0, 0] = currentFlag.IO_Address;
                add[0, 1] = dicValue[5].ToString();
                // The tank data is cleared only after both address and value have been filled in.
                tank.DataClear();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
            return add;
        }
#endif
        /// <summary>
        /// 开启手动输入较秤数据
        /// </summary>
        public void ManualCalibration(Dictionary<int, double> dicValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始写入手动较秤信号{0}", ""));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));

                // Failure flag for manual calibration; it is set back to true if the write throws.
                isManualCalibration = false;

                var Address = ManualCalibrationAddress(dicValue);
                ((FatekProtocolYH)FpManualCalibration).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P03, Address);

                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 写入手动较秤信号{0}结束", ""));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));

            }
            catch (Exception ex)
            {
                isManualCalibration = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
#if CUSTOMER_SCALE_REPEAT // a ManualCalibrationAddress of its own (rows of Interaction points' addresses, values to one decimal); not built, Scale.Manual's (signal points' addresses) is
        /// <summary>
        /// 组合较秤信号旗标(4组)
        /// 磅编号1~16,(电磅编号1_P,2_P,3_P,3_F);
        /// </summary>
        private string[,] ManualCalibrationAddress(Dictionary<int, double> dicValue)
        {
            string[,] add = new string[1, 2];
            try
            {
                Dictionary<int, double> dic = new Dictionary<int, double>();

                // Each input key must match a device ClientHandle; if one does not, FirstOrDefault
                // returns null and the loop throws, so add stays a single empty row.
                for (int i = 0; i < dicValue.Count; i++)
                {
                    dic.Add(InteractionGroup.listDevices.Where(d => d.ClientHandle == dicValue.ElementAt(i).Key).FirstOrDefault().ClientHandle, dicValue.ElementAt(i).Value);
                }

                // With an empty input, null is returned and passed on to WriteMixedData.
                if (dic.Count == 0)
                {
                    add = null;
                }
                else
                {
                    add = new string[dic.Count, 2];

                    for (int i = 0; i < dic.Count; i++)
                    {
                        // Column 0 holds the IO address of the device with that ClientHandle.
                        add[i, 0] = InteractionGroup.listDevices.Where(d => d.ClientHandle == dic.ElementAt(i).Key).FirstOrDefault().IO_Address;
                        // Rounded to one decimal, for example 12.345 becomes "12.3".
                        add[i, 1] = Math.Round(dic.ElementAt(i).Value, 1).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
            return add;
        }

#endif
        /// <summary>
        /// 开启振动器
        /// </summary>
        public void TankVibrate(int TankNo)
        {

            try
            {
                // This flag is cleared here, and the catch sets it back.
                isTankVibrate = false;
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 开始写入开启振动器信号"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);

                // If no entry matches TankNo, tn is null and the first property read throws.
                var tn = TankVibrateLsit.Where(t => t.TankNo == TankNo).FirstOrDefault();

                var PCSelectVibrate = InteractionGroup.listDevices.Where(d => d.Title == "PCSelectVibrate").FirstOrDefault();
                var PCSelectTank = InteractionGroup.listDevices.Where(d => d.Title == "PCSelectTank").FirstOrDefault();
                var PCReqVibrate = InteractionGroup.listDevices.Where(d => d.Title == "PCReqVibrate").FirstOrDefault();
                var DepressionBenchOn = InteractionGroup.listDevices.Where(d => d.Title == "DepressionBenchOn").FirstOrDefault();

                // Eight address/value pairs go out in a single mixed write; the D-register
                // addresses are fixed instead of being looked up.
                var address = new string[8, 2];
                address[0, 0] = PCSelectVibrate.IO_Address;
                address[0, 1] = tn.SelectVibrator.ToString();
                address[1, 0] = PCSelectTank.IO_Address;
                address[1, 1] = tn.SelectTank.ToString();

                address[2, 0] = "D1053";//D1053 PC 要求人工敲击器开关 

                address[2, 1] = tn.SelectManualAssignRock.ToString();
                address[3, 0] = "D1054";//D1054 PC 要求人工敲击器设置
                // SelectTime is multiplied by 100, for example 3 becomes "300".
                address[3, 1] = (tn.SelectTime * 100).ToString();
                address[4, 0] = PCReqVibrate.IO_Address;
                address[4, 1] = "1";
                address[5, 0] = DepressionBenchOn.IO_Address;
                address[5, 1] = "1";


                address[6, 0] = "D1037";//D1037 抑料状态 O = OFF , 1 = ON
                // Writing 2 leaves the suppression state unchanged, so vibration is not affected
                // by it.
                address[6, 1] = "2";//设置抑料状态--以免影响振动 O = OFF , 1 = ON , 2 = 不变

                address[7, 0] = "D1074";//需求震舟高度比例  Range = 0 ~ 1 
                // Requested height ratio, within the documented range 0 to 1.
                address[7, 1] = "0.5";


                ((FatekProtocolYH)FpTankVibrate).WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P03, address);


                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 写入开启振动器信号结束"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Scale, LogTypeName);

            }
            catch (Exception ex)
            {
                isTankVibrate = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
    }
}
