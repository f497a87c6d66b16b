/*
 * Drives two PLC exchanges that each wait for a completion callback by polling a flag.
 * WriteFpUpLoadOFF force-resets three points: it writes the metering control value as four hex
 * digits and clears two interaction points. It then polls isFpUpLoadOFF, which
 * FpUpLoadOFF_WriteMixedDataComplete sets before logging the returned values. GetWeighingData
 * reads the registers of the GetWeighing devices titled "01" to "20" and polls isWeighingData the
 * same way. When a flag is still false after about 3 seconds, the method reruns itself on a
 * BackgroundWorker, with no limit on how many times it retries.
 */
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using DeviceService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AutoScale.Business.StationUI.OnLineManual;
using Common;
using System.Threading;
using System.Collections;
using System.ComponentModel;
using System.Threading.Tasks;

namespace AutoScale.Business.StationUI.OnLineManual
{
    public partial class MicroScalePCMS : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 获取上传资料确认信号(或复归) OFF
        /// </summary>
        private void WriteFpUpLoadOFF()
        {
            try
            {
                // Cleared before the write so a completion from an earlier call cannot end this
                // wait early.
                this.isFpUpLoadOFF = false;
                // If a group or device is missing, FirstOrDefault yields null and the member
                // access throws. The catch below logs it, and no retry is started.
                Device modeChange = deviceService.listGroups.Where(g => g.Name == "OtherParametersSetting").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "NextMeasurementFlag").FirstOrDefault();
                Device UploadPermissionSign = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "INUpLoad").FirstOrDefault();
                Device UploadFlag = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                ((FatekProtocolYH)FpUpLoadOFF).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Force_Rest, new string[,]{ 
                { modeChange.IO_Address, Function.GetIns().Convert10To16(Convert.ToInt32(MicroScalePCMS.meteringControl), 4) },
                { UploadPermissionSign.IO_Address, "0" },
                { UploadFlag.IO_Address, "0" } });
                // Polls every 100 ms while i * 100 < 3000. That is i = 0 to 29, so 30 checks and
                // at most about 3 seconds.
                Task task = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3 * 1000; i++)
                    {
                        if (this.isFpUpLoadOFF == true)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                });

                using (task)
                {
                    task.Start();
                    // Blocks the calling thread until the flag is seen or the 3 seconds run out.
                    task.Wait();
                }
                if (this.isFpUpLoadOFF == false)
                {
                    // Timeout path: the write is issued again on a worker thread, and that call
                    // waits and may retry in turn. A callback that never arrives keeps this going
                    // without end.
                    BackgroundWorker bw = new BackgroundWorker();

                    using (bw)
                    {
                        bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            WriteFpUpLoadOFF();
                        });
                        // Nothing runs on completion; each retry reports through the flag and the
                        // log only.
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            (object send, RunWorkerCompletedEventArgs args) =>
                            {
                            });
                        bw.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.StationOnline);
            }
        }
        /// <summary>
        /// 获取上传资料确认信号(或复归) OFF委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpUpLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Setting the flag first lets the polling loop in WriteFpUpLoadOFF stop before the
                // logging is done.
                this.isFpUpLoadOFF = true;

                // Adds one line per returned point: the station name, the point key and the hex
                // value converted to decimal.
                this.arrLog = new System.Collections.ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    this.arrLog.Add(this.StationName + "  " + key + "  OFF 返回值   " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(this.arrLog, Log.LogType.CHSingleActuator);

                // The same list, with this summary line added, goes to a second log. That log
                // therefore also holds the per-point lines.
                this.arrLog.Add("获取上传资料确认信号(或复归) OFF ");
                Log.GetIns().WriteReadmeLog(this.arrLog, Log.LogType.GetWeighingInformation);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.StationOnline);
            }
        }

        /// <summary>
        /// 获取称重
        /// </summary>
        private void GetWeighingData()
        {
            try
            {
                // Reset before the read so only a completion for this request ends the wait.
                this.isWeighingData = false;
                Group groupGetWeighing = deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault();
                string addressList = "";
                // Only devices titled "01" to "20" are read, and their addresses are joined with
                // commas. For example, addresses A and B give "A,B". If none match, Split yields a
                // single empty address.
                foreach (Device item in groupGetWeighing.listDevices)
                {
                    switch (item.Title)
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
                            addressList += (addressList == "" ? "" : ",") + item.IO_Address;
                            break;
                        default:
                            break;
                    }
                }
                ((FatekProtocolYH)FpUpLoad).ReadMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Read_only_Data_registers, addressList.Split(','));
                Task task = new Task(() =>
                {
                    // Same 30 checks at 100 ms intervals as the write, so the read waits at most
                    // about 3 seconds.
                    for (int i = 0; i * 100 < 3 * 1000; i++)
                    {
                        if (this.isWeighingData == true)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                });
                using (task)
                {
                    task.Start();
                    task.Wait();
                }
                // Timeout: the whole read is rebuilt and resent on a BackgroundWorker, repeating
                // until isWeighingData turns true.
                if (this.isWeighingData == false)
                {
                    BackgroundWorker bw = new BackgroundWorker();

                    using (bw)
                    {
                        bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            GetWeighingData();
                        });
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            (object send, RunWorkerCompletedEventArgs args) =>
                            {
                            });
                        bw.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a thrown read ends the retry chain without
                // telling the caller.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.StationOnline);
            }
        }
    }
}
