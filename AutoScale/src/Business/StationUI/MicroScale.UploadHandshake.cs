/*
 * Runs two exchanges with a controller through the FatekProtocolYH objects. One exchange writes
 * the next-measurement value and zeroes two interaction addresses. The other reads the weighing
 * addresses titled 01 to 20. Each exchange clears a shared completion flag, sends its request,
 * then blocks the caller while it polls that flag for about three seconds.
 * FpUpLoadOFF_WriteMixedDataComplete sets the flag for the write and logs the returned values. If
 * the flag is still false after the wait, the same method runs again on a BackgroundWorker, so
 * attempts repeat until a reply arrives or an exception is logged.
 */
using AutoScale.Business.Common.SystemClass;
using Common;
using DeviceService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale : UserControl
    {
        private void WriteFpUpLoadOFF()
        {
            try
            {
                // Cleared before sending so that only a completion arriving after this write ends
                // the wait below; FpUpLoadOFF_WriteMixedDataComplete sets it back to true.
                isFpUpLoadOFF = false;
                // If a group or title is not found, FirstOrDefault yields null and the member
                // access throws; the catch at the end logs it and no retry is scheduled.
                Device device_01 = deviceService.listGroups.Where(g => g.Name == "OtherParametersSetting").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "NextMeasurementFlag").FirstOrDefault();
                // The single write below carries three address/value rows: NextMeasurementFlag
                // gets meteringControl passed through Convert10To16 with width 4, while INUpLoad
                // and UpLoadComplete are both set to "0".
                Device device_02 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "INUpLoad").FirstOrDefault();
                //1.microScale.csv                EN-34         M2034    03_上传中(Interaction)         获取上传资料确认信号(或复归)
                Device device_03 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                ((FatekProtocolYH)FpUpLoadOFF).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Write,
                           new string[,]{
                           { device_01.IO_Address, Function.GetIns().Convert10To16(Convert.ToInt32(meteringControl),4)},
                           { device_02.IO_Address, "0"},
                           { device_03.IO_Address, "0"}
                           });
                //等待 OFF返回,如果超时3秒,则重发OFF
                using (var task = new Task(() =>
                {
                    int i = 0;
                    // The counter allows 30 checks spaced 100 ms apart, so the wait ends after
                    // about 3000 ms or as soon as the flag turns true; because Wait blocks, the
                    // calling thread is held for that whole time.
                    while (i * 100 < 3000) { if (isFpUpLoadOFF) { break; } Thread.Sleep(100); i++; }
                }))
                {
                    task.Start();
                    task.Wait();
                }
                // A missing reply starts a fresh call of this method on a worker thread, which
                // looks up the devices, rewrites all three values and waits again; there is no
                // attempt limit.
                if (!isFpUpLoadOFF)
                {
                    System.ComponentModel.RunWorkerCompletedEventHandler callback = null;
                    using (var backgroundProcess = new System.ComponentModel.BackgroundWorker())
                    {
                        backgroundProcess.DoWork += (object send, System.ComponentModel.DoWorkEventArgs args) =>
                        {
                            WriteFpUpLoadOFF();
                        };
                        backgroundProcess.RunWorkerCompleted += (s, a) =>
                        {
                            if (callback != null)
                                backgroundProcess.RunWorkerCompleted -= callback;
                        };
                        backgroundProcess.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // Logging is the only action taken here, so an exception ends the chain of
                // attempts.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorInfoSave);
            }
        }
        /// <summary>
        /// FpUpLoadOFF写入完成回调
        /// </summary>
        /// <param name="sender">来源</param>
        /// <param name="pointValue">IO值</param>
        private void FpUpLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Set before any logging, so the polling loop in WriteFpUpLoadOFF is released even
                // if the logging below throws.
                isFpUpLoadOFF = true;
                arrLog = new ArrayList();
                // Produces one line per returned key, with the value converted through
                // Convert16To10 before it is logged.
                foreach (var key in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + key + "  OFF 返回值   " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeInfoSave);
                // The same arrLog list, now with one extra summary line, goes to the second log,
                // so that log holds every value line plus this note; arrLog is a field and is
                // replaced on each completion.
                arrLog.Add("获取上传资料确认信号(或复归) OFF ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AutoScalerInfoSave);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorInfoSave);
            }
        }
        /// <summary>
        /// 读取 RST(输出) 信号
        /// </summary>
        private void GetWeighingData()
        {
            try
            {
                isWeighingData = false;
                // If no GetWeighing group exists, deviceGroup is null, the foreach throws, and the
                // error is only logged.
                Group deviceGroup = deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault();
                String strDevice = "";
                foreach (Device np in deviceGroup.listDevices)
                {
                    // Only titles "01" through "20" are collected; other devices in the group are
                    // ignored, and the addresses keep the group's list order.
                    switch (np.Title)
                    {
                        case "01":
                        case "02":
                        case "03":
                        case "04":
                        case "05":
                        case "06":
                        case "07":
                        case "08":
                        case "09":
                        case "10":
                        case "11":
                        case "12":
                        case "13":
                        case "14":
                        case "15":
                        case "16":
                        case "17":
                        case "18":
                        case "19":
                        case "20":
                            // A comma is added only when something is already collected, so
                            // addresses A then B give "A,B"; with no matches, strDevice stays
                            // empty and Split passes a one-element array holding an empty string.
                            strDevice = strDevice == "" ? "" : strDevice + ",";
                            strDevice += np.IO_Address;
                            break;
                    }
                }
                ((FatekProtocolYH)FpUpLoad).ReadMixedData(deviceService.IP,
                          int.Parse(deviceService.Port),
                          deviceService.StationNo,
                          CommandCode.Read,
                          strDevice.Split(','));

                using (var taskOn = new Task(() =>
                {
                    int i = 0;
                    // Uses the same 30 × 100 ms wait as the write path, keyed to isWeighingData,
                    // which this method clears above.
                    while (i * 100 < 3000) { if (isWeighingData) { break; } Thread.Sleep(100); i++; }
                }))
                {
                    taskOn.Start();
                    taskOn.Wait();
                }
                // Without a reply, the whole read, including the rebuilt address list, is sent
                // again on a worker thread, with no attempt limit.
                if (!isWeighingData)
                {
                    System.ComponentModel.RunWorkerCompletedEventHandler callback = null;
                    using (var backgroundProcess = new System.ComponentModel.BackgroundWorker())
                    {
                        backgroundProcess.DoWork += (object send, System.ComponentModel.DoWorkEventArgs args) =>
                        {
                            GetWeighingData();
                        };
                        backgroundProcess.RunWorkerCompleted += (s, a) =>
                        {
                            if (callback != null)
                                backgroundProcess.RunWorkerCompleted -= callback;
                        };
                        backgroundProcess.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ErrorInfoSave);
            }
        }
    }
}
