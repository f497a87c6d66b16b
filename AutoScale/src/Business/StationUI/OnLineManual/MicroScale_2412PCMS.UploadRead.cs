/*
 * Drives two exchanges with a PLC over FatekProtocolYH and waits on flags for the replies.
 * WriteFpUpLoadOFF writes the measurement-continue value and clears two interaction points, then
 * blocks up to three seconds for isFpUpLoadOFF, which FpUpLoadOFF_WriteMixedDataComplete sets when
 * it logs the returned point values. GetWeighingData reads the addresses of the weighing points
 * titled 01 to 24 and waits the same way on isWeighingData. Both methods reset their flag before
 * sending and, if it is still false after the wait, start themselves again on a BackgroundWorker,
 * so a missing reply leads to repeated attempts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Data;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.Common;
using Common;
using DeviceService;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// 新增测量MicroScale_2412PCMS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412PCMS : UserControl
    {
        /// <summary>
        /// 写FpUpLoadOFF FP
        /// </summary>
        private void WriteFpUpLoadOFF()
        {
            // If a group or device is missing, FirstOrDefault yields null and the member access
            // throws; the catch below only logs it, so no retry is scheduled.
            try
            {
                // Cleared before the write so that a true value left from an earlier call does not
                // end the wait below at once.
                isFpUpLoadOFF = false;
                // 上传数据测量OK继续FLAG SR50
                Device F5001 = deviceService.listGroups.Where(g => g.Name == "OtherParametersSetting").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "NextMeasurementFlag").FirstOrDefault();
                // 测量取得数据要求 SR40
                Device F5004 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "INUpLoad").FirstOrDefault();
                // 测量取得完了 SR42
                Device F5003 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();

                ((FatekProtocolYH)FpUpLoadOFF).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WR
                                                                , new string[,]
                                                                    {
                                                                        {F5001.IO_Address, Function.GetIns().Convert10To16(Convert.ToInt32(meteringControl), 4)},//OK
                                                                        {F5004.IO_Address, "0"}
                                                                        ,{F5003.IO_Address, "0"}
                                                                    });
                // Polls the flag every 100 ms; i runs from 0 to 29, so the wait lasts at most 30
                // sleeps, about 3000 ms, and ends early once isFpUpLoadOFF turns true.
                using (Task task = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (this.isFpUpLoadOFF)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    // Wait blocks the calling thread for the whole polling period.
                    task.Wait();
                }

                // With no reply within the wait, the whole method, device lookups included, runs
                // again on a background thread; no counter limits the number of attempts.
                if (!this.isFpUpLoadOFF)
                {
                    using (BackgroundWorker bgworkerCycle = new BackgroundWorker())
                    {
                        bgworkerCycle.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            this.WriteFpUpLoadOFF();
                        });
                        bgworkerCycle.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                        {
                            bgworkerCycle.Dispose();
                        });
                        bgworkerCycle.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.UNIT);
            }
        }

        /// <summary>
        /// 写FpUpLoadOFF完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpUpLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Setting the flag here ends the polling loop in WriteFpUpLoadOFF on its next 100
                // ms check.
                this.isFpUpLoadOFF = true;
                // A new list is made for each reply, so the logs hold only this reply's points.
                arrLog = new ArrayList();
                foreach (string point in pointValue.Keys)
                {
                    // One line per returned point, with the reply value passed through
                    // Convert16To10 before it is logged.
                    arrLog.Add(StationName + "  " + point + "  OFF 返回值   " + Function.GetIns().Convert16To10(pointValue[point]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LADDER);
                // Added after the LADDER write, so the READ log receives the same point lines
                // followed by this message.
                arrLog.Add("获取上传资料确认信号(或复归) OFF ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.READ);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.UNIT);
            }
        }

        /// <summary>
        /// 获取称重数据
        /// </summary>
        private void GetWeighingData()
        {
            try
            {
                // Reset before the read so that only a reply after this request can end the wait
                // below.
                this.isWeighingData = false;
                // 获取称重数据
                Group groupGetWeighing = deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault();
                string address = "";
                // Only devices titled 01 through 24 are collected, their addresses joined in list
                // order with commas; titles 01, 02 and 99 with addresses A, B and C give "A,B". If
                // none match, address stays empty and Split returns one empty string, which is
                // still sent.
                foreach (AutoScale.Business.Common.SystemClass.Device d in groupGetWeighing.listDevices)
                {
                    switch (d.Title)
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
                        case "21":
                        case "22":
                        case "23":
                        case "24":
                            {
                                // The separator is left out for the first address so the string
                                // has no leading comma.
                                string s = address == "" ? "" : ",";
                                address = address + s + d.IO_Address;
                                break;
                            }
                    }
                }
                ((FatekProtocolYH)FpUpLoad).ReadMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.RD
                                                                , address.Split(new char[] { ',' }));

                // Same polling as the write, at most 30 checks 100 ms apart; only isWeighingData
                // being set from outside this method ends it early.
                using (Task task = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (this.isWeighingData)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }

                // Without data, the read is repeated from the group lookup onward on a
                // BackgroundWorker, again with no limit on attempts.
                if (!this.isWeighingData)
                {
                    using (BackgroundWorker bgworkerCycle = new BackgroundWorker())
                    {
                        bgworkerCycle.DoWork += new DoWorkEventHandler((send, args) =>
                        {
                            this.GetWeighingData();
                        });
                        bgworkerCycle.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                        {
                            bgworkerCycle.Dispose();
                        });
                        bgworkerCycle.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including a missing GetWeighing group making groupGetWeighing null,
                // are only logged, and no retry follows.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.UNIT);
            }
        }
    }
}
