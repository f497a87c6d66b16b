/*
 * Handles two PLC exchanges for this station: writing the upload OFF signal and reading up to
 * twelve weighing values. Each exchange sends one mixed-data command through the device service's
 * IP, port and station number. It then blocks for about three seconds, polling a completion flag.
 * If the flag is still false, it restarts itself on a BackgroundWorker, with no retry limit in
 * this code. FpUpLoadOFF_WriteMixedDataComplete sets isFpUpLoadOFF and logs what the write
 * returned.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DeviceService;
using Common;
using System.Collections;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using AutoScale.Business.Common.SystemClass;

namespace AutoScale.Business.StationUI
{
    public partial class SMicroScale : UserControl
    {
        #region 写FP上上下下左右入口右(OFF)(上位机用)
        /// <summary>
        /// 通知PLC该工站OFF
        /// </summary>
        private void WriteFpUpLoadOFF()
        {
            try
            {
                // Cleared before writing so that a completion from an earlier attempt cannot end
                // the wait below.
                isFpUpLoadOFF = false;

                // If a group or device title is missing, a NullReferenceException is thrown here
                // and is logged by the catch block.
                var de2 = deviceService.listGroups.Where(g => g.Name == "OtherParametersSetting").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "NextMeasurementFlag").FirstOrDefault();
                var de4 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "INUpLoad").FirstOrDefault();
                var de6 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                // One write covers three points: the metering control value through Convert10To16
                // with length 4, and zero for both interaction points.
                FpUpLoadOFF.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.写, new string[,] 
                    { 
                        { de2.IO_Address, Function.GetIns().Convert10To16(Convert.ToInt32(meteringControl), 4)},
                        { de4.IO_Address, "0" },
                        { de6.IO_Address, "0" }
                    });

                using (Task task = new Task(() =>
                {
                    // With i running from 0 to 29, this gives 30 checks at 100 ms each, so roughly
                    // 3000 ms before giving up.
                    for (int i = 0; i * 100 < 3000; ++i)
                    {
                        if (isFpUpLoadOFF) return;
                        Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    // Wait makes the calling thread block for the whole polling period.
                    task.Wait();
                }
                if (!isFpUpLoadOFF)
                {
                    RunWorkerCompletedEventHandler completedFn = null;
                    //写数据失败，再次发送写信号
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (send, args) =>
                        {
                            // The retry runs on a worker thread, so this call returns immediately
                            // while the next attempt repeats the write and the wait.
                            WriteFpUpLoadOFF();
                        };
                        worker.RunWorkerCompleted += completedFn = (send, args) =>
                        {
                        };
                        worker.RunWorkerAsync();
                    }
                    return;
                }
            }
            catch (Exception E)
            {
                Log.GetIns().WriteErrorLog(E, Log.LogType.D);
            }
        }
        /// <summary>
        /// 写FP上上下下左右入口右(OFF)(上位机用)结束    
        /// </summary>
        private void FpUpLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Setting this flag is what ends the polling loop in WriteFpUpLoadOFF.
                isFpUpLoadOFF = true;

                // A fresh list each time, so only the points from this response are logged.
                arrLog = new ArrayList();
                foreach (string str in pointValue.Keys)
                {
                    // Each returned value is converted from hexadecimal to decimal before logging,
                    // one line per point.
                    arrLog.Add(StationName + "  " + str + "  OFF 返回值   " + Function.GetIns().Convert16To10(pointValue[str]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.A);
                arrLog.Add("获取上传资料确认信号(或复归) OFF ");
                // The Test log receives the same lines as the A log plus the extra confirmation
                // line.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Test);
            }
            catch (Exception E)
            {
                Log.GetIns().WriteErrorLog(E, Log.LogType.D);
            }
        }
        #endregion
        private void GetWeighingData()
        {
            try
            {
                // Cleared first so that only a completion for this read can satisfy the wait
                // below.
                isWeighingData = false;
                Group g = deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault();
                string sKey = "";
                // Only devices titled 01 to 12 are read; any other title in the group is ignored.
                foreach (var t in g.listDevices)
                {
                    switch (t.Title)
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
                            // Builds a comma list; for example, addresses D10 and D12 produce
                            // "D10,D12". If there are no matches, Split yields a single empty
                            // string.
                            sKey += (sKey == "" ? "" : ",") + t.IO_Address;
                            break;
                        default:
                            break;
                    }
                }
                // Reads through FpUpLoad, not the FpUpLoadOFF object used for the write.
                FpUpLoad.ReadMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.读, sKey.Split(','));
                using (Task task = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; ++i)
                    {
                        // Returns as soon as isWeighingData turns true, otherwise after the same
                        // 30 × 100 ms limit.
                        if (isWeighingData) return;
                        Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }
                if (!isWeighingData)
                {
                    RunWorkerCompletedEventHandler completedFn = null;
                    //读数据失败，再次发送读信号
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (send, args) =>
                        {
                            // Repeats the whole read, including rebuilding the address list, until
                            // isWeighingData is set in time.
                            GetWeighingData();
                        };
                        worker.RunWorkerCompleted += completedFn = (send, args) =>
                        {
                        };
                        worker.RunWorkerAsync();
                    }
                    return;
                }
            }
            catch (Exception E)
            {
                Log.GetIns().WriteErrorLog(E, Log.LogType.D);
            }
        }
    }
}
